/*
 * Profile screen: Enter reads the best score from config.txt, picks a rank badge from it and loads
 * a digit font; Render draws the background, the badge and the score. Update watches one clickable
 * area and returns Game1.MAIN_STAGE when it is clicked.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace WindowsGame1
{
    class state_Profile : GameState
    {
        Texture2D menu_background;

        Texture2D font;
        Texture2D badge;
        float num;

        public override void Enter(ContentManager cont)
        {
            Content = cont;
            num = 0;
            menu_background = Content.Load<Texture2D>("profile");
            // Replaces the score ChangeState set just before Enter, so this screen shows the
            // stored best rather than the last run. config.txt must exist, and an empty file reads
            // as 0.
            System.IO.StreamReader sr = new System.IO.StreamReader("config.txt");
            score = Convert.ToInt32(sr.ReadLine());
            sr.Close();
            // Below 1100 is bronze, 1100 to 1499 silver, 1500 to 1799 gold, 1800 to 2199 platinum,
            // and 2200 or more diamond; a score of 1600 gets gold.
            if (score < 1100)
            {
                badge = Content.Load<Texture2D>("bronze");
            }
            else
                if (score < 1500)
                {
                    badge = Content.Load<Texture2D>("silver");
                }
                else
                    if (score < 1800)
                    {
                        badge = Content.Load<Texture2D>("gold");
                    }
                    else
                        if (score < 2200)
                        {
                            badge = Content.Load<Texture2D>("platinum");
                        }
                        else
                        {
                            badge = Content.Load<Texture2D>("diamond");
                        }

            font = Content.Load<Texture2D>("elofont");
        }

        public override void Exit()
        {
        }

        public override int Update(GameTime gameTime)
        {
            MouseState m = Mouse.GetState();
            // Clicks inside this fixed rectangle, in 800x480 screen pixels, return MAIN_STAGE, which
            // opens the intro screen.
            if (m.X > 180 && m.Y > 35 && m.X < 293 && m.Y < 72 && m.LeftButton == ButtonState.Pressed)
            {
                        return Game1.MAIN_STAGE;
            }
            return 0;
        }

        public override void Input()
        {
        }

        public override void Render(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.Default, RasterizerState.CullNone);
            spriteBatch.Draw(menu_background, new Rectangle(0, 0, 800, 480), Color.White);
            spriteBatch.Draw(badge, new Rectangle(313, 240, 165,165), Color.White);
            DrawNumbers(spriteBatch, score, font, new Vector2(362, 240), 1);
            spriteBatch.End();
        }
        /// <summary>
        /// This strip has 17×20-pixel cells for 0 to 9, and digits advance 17 × Scaling. 2200 at
        /// scale 1 from X 362 puts the digits at 362, 379, 396 and 413, both 2s from source X 34
        /// and both 0s from X 0.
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
                        new Vector2(position.X + (i * 17 * Scaling), position.Y),
                        new Rectangle(character * 17, 0, 17, 20),
                        Color.White,
                        0,
                        Vector2.Zero,
                        Scaling,
                        SpriteEffects.None,
                        0);
                }
            }

        }
    }

}
