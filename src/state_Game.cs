/*
 * Runs the playing level: the hero stays at one X and only jumps while three background layers
 * scroll left, towers spawn on the right and slide toward it, and the speed rises every frame.
 * Enter loads textures, the chosen hat and sounds, and must run before Update. Update tests
 * collisions first and returns Game1.END_GAME on a hit; otherwise it advances score, scrolling,
 * towers and the jump and returns 0. Render uses one BackToFront batch, so layer depth rather than
 * call order decides overlap. SCORE counts frames survived and is read by Game1 when the run ends.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;


namespace WindowsGame1
{
    public class state_Game : GameState
    {
        /// <summary>
        /// Scale used to draw ground, trees and towers.
        /// </summary>
        const int SCALE_FACTOR = 3;
        /// <summary>
        /// Hero Y when standing; the fall branch snaps the hero back to it.
        /// </summary>
        const int GROUND_LEVEL = 285;
        /// <summary>
        /// Upper bound of jmpFactor; dividing by it turns jmpFactor into a 0-to-1 share of the full
        /// per-frame step.
        /// </summary>
        const int JUMP_HEIGHT = 400;
        public int SCORE;
        Texture2D trees_front;
        Texture2D trees_back;
        Texture2D ground;
        Texture2D turret;
        Texture2D nexus;
        Texture2D rammus;
        Texture2D particleTex;
        Texture2D font;
        Texture2D numbers;
        Texture2D texhat;


        /// <summary>
        /// Scroll offsets in pixels, each kept below its layer's repeat width by Update.
        /// </summary>
        float ground_movement;
        float trees_movement_front;
        float trees_movement_back;
        /// <summary>
        /// Seconds left until the next tower spawns.
        /// </summary>
        float turret_CD;
        Vector2 rammus_position = new Vector2(200, GROUND_LEVEL);
        List<Vector2> Turrets;
        /// <summary>
        /// Drains toward 0 while rising, so each upward step is shorter than the last, and refills
        /// toward JUMP_HEIGHT while falling.
        /// </summary>
        float jmpFactor;

        float spin_angle;

        /// <summary>
        /// Scroll speed in pixels per second; it also sets the jump step size and the spawn
        /// interval.
        /// </summary>
        float speed;
        /// <summary>
        /// How far the towers moved on the last frame.
        /// </summary>
        float turret_step;
        bool isJumping;
        /// <summary>
        /// Stays true while rising and turns false at the top of a jump, so Space cannot start a
        /// new jump until the fall branch lands the hero.
        /// </summary>
        bool isGrounded = true;

        Emitter particleSystem;

        SoundEffect soundEffect;
        SoundEffect rammusOk;
        SoundEffectInstance musicInstance;
        SoundEffectInstance OkInstance;

        public state_Game()
        {

        }

        public override void Enter(ContentManager cont)
        {
            jmpFactor = JUMP_HEIGHT;
            Content = cont;
            soundEffect = Content.Load<SoundEffect>("main_theme");
            rammusOk = Content.Load<SoundEffect>("Rammus_Select");

            Turrets = new List<Vector2>();

            ground = Content.Load<Texture2D>("ram_tile");
            trees_front = Content.Load<Texture2D>("ram_front");
            trees_back = Content.Load<Texture2D>("ram_back");
            turret = Content.Load<Texture2D>("tower");
            nexus = Content.Load<Texture2D>("nexus");
            rammus = Content.Load<Texture2D>("spinrammus");
            particleTex = Content.Load<Texture2D>("particle");
            font = Content.Load<Texture2D>("font");
            numbers = Content.Load<Texture2D>("numbers");

            // Codes 1 to 5 pick a hat texture; any other code loads none, and Render draws the hat
            // whenever hat is not 0.
            switch (hat)
            {
                case 1 : 
                    {
                        texhat = Content.Load<Texture2D>("hat_shoe"); 
                         break;
                    }
                case 2:
                    {
                        texhat = Content.Load<Texture2D>("hat_baron"); 
                        break;
                    }
                case 3:
                    {
                        texhat = Content.Load<Texture2D>("hat_teemo"); 
                        break;
                    }
                case 4:
                    {
                        texhat = Content.Load<Texture2D>("hat_cait"); 
                        break;
                    }
                case 5:
                    {
                        texhat = Content.Load<Texture2D>("hat_santa"); 
                        break;
                    }
                default : break;
            }
            speed = 500;
            // Starts at 1; it is reset to JUMP_HEIGHT whenever the fall branch finds the hero at
            // GROUND_LEVEL.
            jmpFactor = 1;
            // The first tower spawns 1.5 seconds into the run.
            turret_CD = 1.5f;
            musicInstance = soundEffect.CreateInstance();
            OkInstance = rammusOk.CreateInstance();
            // volume is scaled by 0.01, so the default 80 gives 0.8. Both instances are created
            // even when muted, so Exit can stop the music without checking.
            OkInstance.Volume = volume * 0.01f;
            musicInstance.Volume = volume*0.01f;
            if (!mutes)
            {
                OkInstance.Play();
                musicInstance.Play();
            }
            spin_angle = 0;

            ground_movement = 0;
            particleSystem = new Emitter();
            // Trail of 20 particles with a lifetime of 0.3 seconds and a random offset factor of
            // 200, leaving (195, 295) at a base velocity of (-400, -200) pixels per second.
            particleSystem.init(0.3f, 200f, new Vector2(195, 295), 20, new Vector2(-400,-200), particleTex);
            particleSystem.emit();

            base.Enter(cont);
        }

        public override void Exit()
        {
            musicInstance.Stop();
            base.Exit();
        }

        public override int Update(GameTime gameTime)
        {
            // Tested before anything moves, so it uses last frame's positions and turret_step.
            if (CheckCollisions()) return Game1.END_GAME;

            // Per-frame increments, so speed and SCORE follow the frame count, not elapsed time:
            // at 60 frames a second, speed gains 18 pixels per second every second.
            speed += 0.3f;
            particleSystem.Update(gameTime);
            SCORE++;
            float delta;
            delta = (float)gameTime.ElapsedGameTime.Milliseconds / 1000;
            // this.Exit is this state's own override, which only stops the music.
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
                this.Exit();
            ground_movement += gameTime.ElapsedGameTime.Milliseconds / 1000f * speed;
            trees_movement_front += gameTime.ElapsedGameTime.Milliseconds / 1000f * speed*0.9f;
            trees_movement_back += gameTime.ElapsedGameTime.Milliseconds / 1000f * speed*0.8f;
            turret_CD -= gameTime.ElapsedGameTime.Milliseconds / 1000f;

            if (turret_CD <= 0)
            {
                // New towers have their top at GROUND_LEVEL - 105 = 180.
                Turrets.Add(new Vector2(1000, GROUND_LEVEL-105));
                Random r = new Random();
                // The delay in seconds is r / (2 × speed), and towers move speed pixels per
                // second, so consecutive towers are always 400 to 749.5 pixels apart; at speed 500
                // the delay is 0.8 to 1.499 seconds.
                turret_CD = r.Next(800, 1500)/(speed*2);
                
            }
            // Kept in a field so that CheckCollisions on the next frame can widen each tower's
            // span by the distance it just moved.
            turret_step = gameTime.ElapsedGameTime.Milliseconds / 1000f * speed;
            for (int i = 0; i < Turrets.Count; i++)
            {
                float X = Turrets[i].X;
                X -= turret_step;
                Turrets[i] = new Vector2(X, Turrets[i].Y);
            }

            // && binds tighter than ||: the branch runs while a jump is under way, or when Space
            // is down and the hero is grounded.
            if (Keyboard.GetState().IsKeyDown(Keys.Space) && isGrounded || isJumping)
            {
                isJumping = true;
                isGrounded = true;
                // At speed 500 a full jmpFactor of 400 gives a 10-pixel step; a 16 ms frame drains
                // 16 from jmpFactor, so the rise lasts about 25 frames.
                rammus_position.Y -= speed / 50 * jmpFactor / JUMP_HEIGHT;
                jmpFactor -= delta * (speed * 2); 
                if (jmpFactor <= 0)
                {
                    isJumping = false;
                    jmpFactor = 0;
                    isGrounded = false;
                }
                // The trail stops while airborne and resumes on landing; Emitter also skips
                // drawing while stopped, so the trail disappears during a jump.
                particleSystem.stop();
            }

            else 
            {
                // Falling speeds up as jmpFactor refills toward its cap, JUMP_HEIGHT.
                jmpFactor += delta * (speed*2);
                if (jmpFactor >= JUMP_HEIGHT)
                    jmpFactor = JUMP_HEIGHT;
                // Uses the same step formula as the rise, so the last fall step can carry the hero
                // below GROUND_LEVEL; the next frame snaps it back.
                if (rammus_position.Y < GROUND_LEVEL)
                {
                    rammus_position.Y += speed / 50 * jmpFactor / JUMP_HEIGHT;
                }
                else
                {
                    isJumping = false;
                    jmpFactor = JUMP_HEIGHT;
                    rammus_position.Y = GROUND_LEVEL;
                    isGrounded = true;
                    particleSystem.emit();
                } 
            }

            // Subtracting one repeat width keeps each pattern seamless; 132, 597 and 726 match the
            // spacing between copies in Render.
            if (ground_movement >= 132)
            {
                ground_movement -= 132;
            }
            
            if (trees_movement_back >= 597)
            {
                trees_movement_back -= 597;
            }
            
            if (trees_movement_front >= 726)
            {
                trees_movement_front -= 726;
            }
             
            // Grows by 0.5 per frame and is pulled back by 360 once it passes 360.
            spin_angle += 0.5f;
            if (spin_angle > 360)
                spin_angle -= 360;

            base.Update(gameTime);

            return 0;
        }

        public override void Input()
        {
            base.Input();
        }

        public override void Render(SpriteBatch spriteBatch)
        {
            // BackToFront draws larger layerDepth first: back trees at 0.3, front trees 0.2,
            // towers 0.1, then hero, ground, particles and hat at 0 on top; the score text at
            // depth 1 is drawn before everything else.
            spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.Default, RasterizerState.CullNone);
            DrawString(spriteBatch, "SCORE", font, new Vector2(10, 10), 3);
            DrawNumbers(spriteBatch, SCORE, numbers, new Vector2(200, 10), 3);
            // The origin is the rotation centre in texture pixels, so the hero spins around that
            // point at rammus_position; scale 0.06 shrinks the sprite.
            spriteBatch.Draw(rammus, rammus_position, null, Color.White, spin_angle, new Vector2(404, 394.5f), 0.06f, SpriteEffects.FlipHorizontally, 0);
            particleSystem.Render(spriteBatch);

            // Copy i is drawn at i times the repeat width minus the scroll offset, so the first
            // copy starts at or left of X 0.
            for (int i = 0; i < 2640; i++)
            {

                spriteBatch.Draw(ground, new Vector2((i * 132) - ground_movement, 292), null, Color.White, 0, new Vector2(0, 0), SCALE_FACTOR, SpriteEffects.None, 0);
            }
            for (int i = 0; i < 2904; i++)
            {
                spriteBatch.Draw(trees_front, new Vector2((i * 726)-trees_movement_front, 150), null, Color.White, 0, new Vector2(0, 0), SCALE_FACTOR, SpriteEffects.None, 0.2f);
            }
            for (int i = 0; i < 2388; i++)
            {
                spriteBatch.Draw(trees_back, new Vector2((i * 597) - trees_movement_back, 200), null, Color.White, 0, new Vector2(0, 0), SCALE_FACTOR, SpriteEffects.None, 0.3f);

            }

            for (int i = 0; i < Turrets.Count; i++)
            {
                spriteBatch.Draw(turret, Turrets[i], null, Color.White, 0, new Vector2(0, 0), SCALE_FACTOR, SpriteEffects.None,0.1f);
            }
            if (hat != 0)
            {

                // An 80×80 rectangle up and left of rammus_position, the spin centre, so the hat
                // stays upright while the body turns.
                spriteBatch.Draw(texhat, new Rectangle((int)rammus_position.X - 55, (int)rammus_position.Y - 58, 80, 80), Color.White);
            }


            spriteBatch.End();
            base.Render(spriteBatch);
        }

        public void DrawString(SpriteBatch spBatch, string text, Texture2D font, Vector2 position, float Scaling)
        {
            for (int i = 0; i < text.Length; i++)
            {
                int character = text[i];

                if (character >= 'A' && character <= 'Z')
                {
                    character -= 'A';
                    spBatch.Draw(font,
                        new Vector2(position.X + (i * 8 * Scaling), position.Y),
                        new Rectangle(character * 9, 0, 9, 10),
                        Color.White,
                        0,
                        Vector2.Zero,
                        Scaling,
                        SpriteEffects.None,
                        1);
                }
            }
        }
        /// <summary>
        /// Same layout as DrawString but on a digit strip of 9×10 cells for 0 to 9; a minus sign is
        /// skipped but still takes a slot. SCORE 57 at scale 3 draws 5 from source X 45, then 7
        /// from source X 63, 24 pixels further right.
        /// </summary>
        public void DrawNumbers(SpriteBatch spBatch, int numbers, Texture2D font, Vector2 position, float Scaling)
        {
            string number = numbers.ToString();
            for (int i = 0; i < number.Length; i++)
            {
                int character = number[i];

                if (character >= '0' && character <= '9')
                {
                    character -= '0';
                    spBatch.Draw(font,
                        new Vector2(position.X + (i * 8 * Scaling), position.Y),
                        new Rectangle(character * 9, 0, 9, 10),
                        Color.White,
                        0,
                        Vector2.Zero,
                        Scaling,
                        SpriteEffects.None,
                        1);
                }
            }

        }


        /// <summary>
        /// Hit when the hero's X plus its 47-pixel width fits inside a 66-pixel tower span, where the
        /// tower is or anywhere it passed over on its last step, and the hero is below the tower top
        /// plus 10.
        /// </summary>
        public bool CheckCollisions()
        {
            for (int i = 0; i < Turrets.Count; i++ )
            {
                // Example: hero X 200, tower X 180 that moved 8 pixels last frame: 200 > 180 and
                // 247 < 254, and hero Y 285 > 190, so it is a hit.
                if (rammus_position.X > Turrets[i].X && (rammus_position.X +47) < (Turrets[i].X + 66 + turret_step) && rammus_position.Y > Turrets[i].Y + 10 )
                {
                    return true;
                }
            }
            return false;
        }
    }
}
