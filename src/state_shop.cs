/*
 * Runs the hat shop screen. Enter loads its images, reads the saved score from the first line of
 * config.txt into the shared score, and turns that score into an unlock level stored in unlocked,
 * which is set only there. Update keeps the four top menu buttons, lets a click on an unlocked
 * card set the shared hat to 1-4, and offers two buttons that set hat to 0 or 5. Render draws the
 * background, one hover image, a requirement overlay on each locked card and a worn marker on the
 * chosen card.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using System.IO;

namespace WindowsGame1
{
    class state_shop : GameState
    {

        Texture2D menu_background;
        Texture2D client_play;
        Texture2D client_shop;
        Texture2D client_profile;
        Texture2D client_options;
        Texture2D req_silver;
        Texture2D req_gold;
        Texture2D req_plat;
        Texture2D req_diamond;
        Texture2D reset;
        Texture2D santa;
        Texture2D worn;

        /// <summary>
        /// Number of unlocked hats, 0 to 4; hat n can be chosen only when unlocked &gt;= n.
        /// </summary>
        int unlocked = 0;

        /// <summary>
        /// Hovered button: 0 none, 1-4 top buttons, 5 reset, 6 the button that sets hat 5. The hat
        /// cards never set it, so they have no hover image.
        /// </summary>
        int button_over = 0;

        public override void Enter(ContentManager cont)
        {
            Content = cont;
            menu_background = Content.Load<Texture2D>("shop");
            client_play = Content.Load<Texture2D>("play_over");
            client_shop = Content.Load<Texture2D>("shop_over");
            client_profile = Content.Load<Texture2D>("profile_over");
            client_options = Content.Load<Texture2D>("options_over");
            // The relative path is resolved against the process's current directory, and a missing
            // file throws. An empty file makes ReadLine return null, which Convert.ToInt32 turns
            // into 0. A line that is not a whole number throws a FormatException.
            StreamReader f = new StreamReader("config.txt");
            score = Convert.ToInt32(f.ReadLine());
            f.Close();
            req_silver = Content.Load<Texture2D>("silver_req");
            req_gold = Content.Load<Texture2D>("gold_req");
            req_plat = Content.Load<Texture2D>("plat_req");
            req_diamond = Content.Load<Texture2D>("diamond_req");
            reset = Content.Load<Texture2D>("reset_over");
            santa = Content.Load<Texture2D>("santa_over");
            worn = Content.Load<Texture2D>("worn");

            // Thresholds match the profile's badge ranges, checked in rising order so the highest
            // one reached wins: a score of 1499 gives 1, and 1500 gives 2.
            if(score >= 1100)
                unlocked = 1;
            if (score >= 1500)
                unlocked = 2;
            if (score >= 1800)
                unlocked = 3;
            if (score >= 2200)
                unlocked = 4;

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

            // The four cards sit 190 pixels apart at x 34-191, 224-381, 414-571 and 604-761, all
            // at y 108-320. A click on card n sets hat n only when unlocked is at least n, so a
            // locked card ignores clicks.
            if(ms.X > 33 && ms.Y > 107 && ms.X < (192) && ms.Y < (321))
            {
                if(ms.LeftButton == ButtonState.Pressed && unlocked >= 1)
                    hat = 1;
            }
            if(ms.X > 223 && ms.Y > 107 && ms.X < (382) && ms.Y < (321))
            {
                if(ms.LeftButton == ButtonState.Pressed && unlocked >= 2)
                    hat = 2;
            }
            if(ms.X > 413 && ms.Y > 107 && ms.X < (572) && ms.Y < (321))
            {
                if(ms.LeftButton == ButtonState.Pressed && unlocked >= 3)
                    hat = 3;
            }
            if(ms.X > 603 && ms.Y > 107 && ms.X < (762) && ms.Y < (321))
            {
                if(ms.LeftButton == ButtonState.Pressed && unlocked >= 4)
                    hat = 4;
            }
            // Reset area, x 15-141 and y 379-426. It sets hat 0, which Render treats as no worn
            // marker.
            if(ms.X > 14 && ms.Y > 378 && ms.X < (142) && ms.Y < (427))
            {
                if(ms.LeftButton == ButtonState.Pressed)
                    hat = 0;
                button_over = 5;
            }
            // Sets hat 5, which has no card, so Render draws no worn marker for it.
            if(ms.X > 656 && ms.Y > 378 && ms.X < (784) && ms.Y < (427))
            {
                if(ms.LeftButton == ButtonState.Pressed)
                    hat = 5;
                button_over = 6;
            }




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
                spriteBatch.Draw(reset, new Rectangle(14, 378, 129, 50), Color.White);
            else if (button_over == 6)
                spriteBatch.Draw(santa, new Rectangle(656, 378, 129, 50), Color.White);

            // Each card is covered by its requirement image while locked. With unlocked at 2, the
            // third and fourth cards stay covered.
            if (unlocked < 1)
                spriteBatch.Draw(req_silver, new Rectangle(33, 107, 160, 215), Color.White);
            if (unlocked < 2)
                spriteBatch.Draw(req_gold, new Rectangle(223, 107, 160, 215), Color.White);
            if (unlocked < 3)
                spriteBatch.Draw(req_plat, new Rectangle(413, 107, 160, 215), Color.White);
            if (unlocked < 4)
                spriteBatch.Draw(req_diamond, new Rectangle(603, 107, 160, 215), Color.White);
            
            // The marker lands on card number hat, at x = 33 + 190 * (hat - 1), so hat 3 draws at
            // 413, matching the third card's overlay. Hats 0 and 5 fail the range check and draw
            // nothing.
            if (hat > 0 && hat < 5)
                spriteBatch.Draw(worn, new Rectangle(33 + (190 * (hat-1)), 107, 160, 215), Color.White);


            spriteBatch.End();
        }
    }
}
