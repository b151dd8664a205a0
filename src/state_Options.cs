/*
 * Runs the options screen that changes the shared volume and mute settings. It repeats the main
 * menu's four top buttons and adds three areas: minus lowers volume by 10 while it is above 0,
 * plus raises it by 10 while it is below 100, and mute toggles mutes. Update records the hovered
 * area in button_over (0 none, 1-4 top buttons, 5 minus, 6 plus, 7 mute) and returns a Game1
 * screen id when a top button is pressed, otherwise 0. Render draws the background, the hover
 * image, the muted overlay and the current volume as digits.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;

namespace WindowsGame1
{
    class state_Options : GameState
    {

        Texture2D menu_background;
        Texture2D font;

        Texture2D plus_over;
        Texture2D minus_over;
        Texture2D mute_over;
        Texture2D muted;

        Texture2D client_play;
        Texture2D client_shop;
        Texture2D client_profile;
        Texture2D client_options;

        /// <summary>
        /// Seconds since the last volume or mute change, counted up at the end of each Update. A
        /// change is accepted only while it is above buttonCD, and each change sets it back to 0.
        /// </summary>
        float stamp;

        int button_over = 0;

        /// <summary>
        /// Minimum gap in seconds between two accepted changes. Holding the button over plus
        /// repeats the step about every 0.2 s, so going from 0 to 100 takes about two seconds of
        /// holding.
        /// </summary>
        float buttonCD = 0.2f;

        float num;

        public override void Enter(ContentManager cont)
        {
            Content = cont;
            num = 0;
            menu_background = Content.Load<Texture2D>("credits");
            font = Content.Load<Texture2D>("elofont");
            plus_over = Content.Load<Texture2D>("plus_over");
            minus_over = Content.Load<Texture2D>("minus_over");
            mute_over = Content.Load<Texture2D>("mute_over");
            muted = Content.Load<Texture2D>("muted");

            client_play = Content.Load<Texture2D>("play_over");
            client_shop = Content.Load<Texture2D>("shop_over");
            client_profile = Content.Load<Texture2D>("profile_over");
            client_options = Content.Load<Texture2D>("options_over");

        }
        public override void Exit()
        {
        }

        public override int Update(GameTime gameTime)
        {
            MouseState ms = Mouse.GetState();


            button_over = 0;

            // PLAY button
            if (ms.X > 328 && ms.Y > 16 && ms.X < (467) && ms.Y < (68))
            {
                if (ms.LeftButton == ButtonState.Pressed)
                    return Game1.GAME;
                button_over = 1;
            }

            // SHOP button
            if (ms.X > 532 && ms.Y > 42 && ms.X < (621) && ms.Y < (68))
            {
                if (ms.LeftButton == ButtonState.Pressed)
                    return Game1.SHOP;
                button_over = 2;
            }

            // Profile button
            if (ms.X > 623 && ms.Y > 42 && ms.X < (712) && ms.Y < (68))
            {
                if (ms.LeftButton == ButtonState.Pressed)
                    return Game1.PROFILE;
                button_over = 3;
            }

            // Options button
            if (ms.X > 714 && ms.Y > 42 && ms.X < (782) && ms.Y < (68))
            {
                if (ms.LeftButton == ButtonState.Pressed)
                    return Game1.OPTIONS;
                button_over = 4;
            }

            // Minus area, x 541-570 and y 185-217. The volume > 0 guard keeps 0 from stepping
            // down. stamp is reset even when no step was made, so a press at 0 still starts a new
            // wait.
            if (ms.X > 540 && ms.Y > 184 && ms.X < (571) && ms.Y < (218))
            {
                if ((ms.LeftButton == ButtonState.Pressed) && (stamp > buttonCD))
                {
                    if (volume > 0)
                        volume -= 10;
                    stamp = 0;
                }
                button_over = 5;
            }

            // Plus area, x 661-690 and y 185-217. It mirrors minus with an upper guard: 90 becomes
            // 100, and 100 stays 100.
            if (ms.X > 660 && ms.Y > 184 && ms.X < (691) && ms.Y < (218))
            {
                if ((ms.LeftButton == ButtonState.Pressed) && (stamp > buttonCD))
                {
                    if (volume < 100)
                        volume += 10;
                    stamp = 0;
                }
                button_over = 6;
            }

            // Mute area, x 562-671 and y 264-306. Without the stamp check, a held button would
            // flip mutes on every call, and its final value would depend on how many calls the
            // press lasted.
            if (ms.X > 561 && ms.Y > 263 && ms.X < (672) && ms.Y < (307))
            {
                if ((ms.LeftButton == ButtonState.Pressed) && (stamp > buttonCD))
                {
                    mutes = !mutes;
                    stamp = 0;
                }
                button_over = 7;
            }

            // ElapsedGameTime.Milliseconds is an int, so dividing by 1000.0f keeps the fraction: a
            // 16 ms frame adds 0.016 s. The addition comes after the checks, so a press is judged
            // against the time gathered before this call.
            stamp += gameTime.ElapsedGameTime.Milliseconds / 1000.0f;
            return 0;
        }

        public override void Input()
        {

        }

        public override void Render(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.Default, RasterizerState.CullNone, null);

            spriteBatch.Draw(menu_background, new Rectangle(0, 0, 800, 480), Color.White);

            if (button_over == 1)
                spriteBatch.Draw(client_play, new Rectangle(328, 15, 140, 54), Color.White);
            else if (button_over == 2)
                spriteBatch.Draw(client_shop, new Rectangle(532, 42, 90, 27), Color.White);
            else if (button_over == 3)
                spriteBatch.Draw(client_profile, new Rectangle(623, 42, 90, 27), Color.White);
            else if (button_over == 4)
                spriteBatch.Draw(client_options, new Rectangle(714, 42, 69, 27), Color.White);
            else if (button_over == 5)
                spriteBatch.Draw(minus_over, new Rectangle(540, 184, 32, 35), Color.White);
            else if (button_over == 6)
                spriteBatch.Draw(plus_over, new Rectangle(660, 184, 32, 35), Color.White);
            else if (button_over == 7)
                spriteBatch.Draw(mute_over, new Rectangle(561, 263, 112, 45), Color.White);

            // The muted overlay covers the mute button whenever mutes is set, whether or not it is
            // hovered, so the current state stays visible.
            if(mutes)
                spriteBatch.Draw(muted, new Rectangle(561, 263, 112, 45), Color.White);


            // volume is drawn between the minus and plus buttons. A value of 100 takes three
            // 17-pixel digits, spanning x 600 to 651.
            DrawNumbers(spriteBatch, volume, font, new Vector2(600, 190), 1.0f);
            
            spriteBatch.End();
        }
        /// <summary>
        /// Uses the same digit-strip drawing as the end screen. Each '0'-'9' character maps to the
        /// 17-by-20 cell at x = digit * 17, and character i is drawn i * 17 * Scaling pixels right
        /// of position.
        /// </summary>
        public void DrawNumbers(SpriteBatch spBatch, int numbers, Texture2D font, Vector2 position, float Scaling)
        {
    string no_str = numbers.ToString();
    for (int i = 0; i < no_str.Length; i++)
    {
    int digit = no_str[i];
    if (digit >= 48 && digit <= 57)
    {
    digit -= 48;
    spBatch.Draw(font, new Vector2(position.X + (i * 17 * Scaling), position.Y), new Rectangle(digit * 17, 0, 17, 20), Color.White, 0, Vector2.Zero, Scaling, SpriteEffects.None, 0);
    }
    }
        }
    }
}
