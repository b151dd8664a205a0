/*
 * Keeps a fixed pool of particles that leave one point with a base velocity plus a random offset
 * on each axis, and relaunches each particle once it dies. init fills the pool and must run before
 * Update or Render. emit and stop toggle one flag that both Update and Render check, so a stopped
 * emitter neither ages nor draws its particles.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace WindowsGame1
{
    public class Emitter
    {
        /// <summary>
        /// Filled once by init; particles are relaunched in place, so the pool keeps the size init
        /// gave it.
        /// </summary>
        private List<Particle> particleList;
        private float Lifetime;
        private float randFactor;
        private Vector2 Position;
        private bool emitting;
        private Texture2D texture;
        private Vector2 velocity;
        private Random ra;

        public Emitter()
        {
            particleList = new List<Particle>();
            ra = new Random();
        }

        public void init(float life, float rand, Vector2 pos, float amount, Vector2 vel, Texture2D tex)
        {
            texture = tex;
            Lifetime = life;
            randFactor = rand;
            Position = pos;
            velocity = vel;
            for (int i = 0; i < amount; i++)
            {
                Particle ps = new Particle();
                // Start ages are spread so the pool does not die all at once: a lifetime of 0.3
                // gives whole milliseconds from 0 to 0.299 seconds.
                float time = ((float)ra.Next(0, (int)(Lifetime * 1000))) / 1000;
                // These offsets run from 0 to ten times randFactor: a factor of 200 gives Next(0,
                // 20000000) / 10000, so 0 to just under 2000. Both offsets are non-negative, so
                // they only add to X and Y.
                float vec_x = ((float)ra.Next(0, (int)(randFactor * 100000))) / 10000;
                float vec_y = ((float)ra.Next(0, (int)(randFactor * 100000))) / 10000;
                ps.init(Position, new Vector2(vel.X + vec_x, vel.Y + vec_y), time);
                particleList.Add(ps);
            }
        }

        public void emit()
        {
            emitting = true;
        }

        public void stop()
        {
            emitting = false;
        }

        public void Update(GameTime gtime)
        {
            if (emitting == true)
            {
                // A dead particle is re-aimed here rather than replaced, and it is not moved on
                // the frame it is relaunched.
                foreach (Particle p in particleList)
                {
                    if (p.isAlive() == true)
                    {
                        p.Update(gtime, Lifetime);
                    }
                    else
                    {
                        double x = (ra.NextDouble() * randFactor);
                        double y = (ra.NextDouble() * randFactor);
                        // Respawn offsets run from 0 to randFactor, and the age is whole
                        // milliseconds divided by 10000: a lifetime of 0.3 gives 0 to 0.0299
                        // seconds.
                        float age = ((float)ra.Next(0, (int)(Lifetime * 1000))) / 10000;

                        p.init(Position, new Vector2(velocity.X + (float)x, velocity.Y + (float)y), age);
                    }
                }
            }
        }

        public void Render(SpriteBatch spriteBatch)
        {
            if (emitting == true)
            {
                foreach (Particle p in particleList)
                {
                    if (p.isAlive() == true)
                    {
                        // Origin (0,0) puts the texture's top-left corner at the particle
                        // position; the rotation is the angle set in Particle.init.
                        spriteBatch.Draw(texture, p.position, null, p.color, p.angle, new Vector2(0, 0), 1, SpriteEffects.None, 0);
                    }
                }
            }
        }
    }
}
