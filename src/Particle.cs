/*
 * A single sprite particle with position, velocity and age in seconds. The owner calls init to
 * launch or relaunch it and Update each frame with the shared lifetime; Update marks it dead once
 * its age reaches that lifetime, and it stays dead until init runs again. Angle is a separate
 * helper that turns two points into a direction in degrees.
 */
using System;
using Microsoft.Xna.Framework;

namespace WindowsGame1
{
    public class Particle
    {
        //position and velocity of particle
        public Vector2 position;
        public Vector2 velocity;
        //is the particle alive?
        public bool alive;
        //Particle Alpha
        public float alpha;
        public float angle;
        public Color color;
        //time elapsed
        public float fage;

        public Particle()
        {
            position = new Vector2(-100, -100);
             fage = 0;
            velocity = new Vector2(0, 0);
            // Alive from construction, so a particle never passed to init is still updated and
            // drawn by its owner.
            alive = true;
            color = new Color(255, 255, 255, 255);
        }

        public void init(Vector2 origin, Vector2 vel, float age = 0)
        {
            alive = true;
            fage = age;
            position = origin;
            velocity = vel;
            // Atan2 receives X first and Y second, so the result is measured from the +Y axis
            // toward +X and then negated; velocity (1, 0) gives -π/2 radians.
            angle = -(float)Math.Atan2(vel.X, vel.Y);
        }
        public bool isAlive()
        {
            return alive;
        }

        public void Update(GameTime gtime, float lifetime)
        {
            // Milliseconds is only the millisecond part of the elapsed TimeSpan, so this equals
            // the frame time in seconds only for frames shorter than one second.
            float delta = (float)gtime.ElapsedGameTime.Milliseconds / 1000;
            fage += delta;
            // The frame that kills the particle returns before moving it, so a dead particle keeps
            // its last position until it is relaunched.
            if (fage >= lifetime)
            {
                alive = false;
                return;
            }
            position = position + (velocity * delta);

            alpha = ((lifetime - fage) / lifetime) *255;
            if (alpha < 0)
                alpha = 0;
            alpha = 1;

           color.A = 255;
        }

        public double Angle(double px1, double py1, double px2 , double py2)
        {
            double dx = px2 - px1;
            double dy = py2 - py1;

            double angle=0;
            
                // Get the angle in radians.
          if(dx==0)
          {
              if (dy == 0)
              {
                  angle = 0;
              }
              else if (dy > 0)
              {
                  angle = Math.PI / 2;
              }
              else
              {
                  angle = Math.PI * 3 / 2;
              }
          }
          else if(dy==0)
          {
              if(dx>0)
              {
                  angle = 0;
              }
              else{
                  angle = Math.PI;
              }

          }
          else if(dx<0)
          {
              // These branches lift Atan's result into the range 0 to 360 degrees: dx -1 and dy 1
              // give -45 + 180 = 135 degrees; dx 1 and dy -1 give -45 + 360 = 315 degrees.
              angle = Math.Atan(dy/dx)  + Math.PI;
          }
          else if(dy<0)
          {
              angle = Math.Atan(dy/dx) + 2*Math.PI;
          }
          else
          {
              angle = Math.Atan(dy / dx);
          }
              // Get the angle in degrees
              angle = angle * 180 / Math.PI;

            // Return the result.
            return angle;
        }
    }
}
