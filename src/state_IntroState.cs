/*
 * Runs the main menu screen. Enter loads the menu background and one hover image for each of the
 * four top buttons. Update reads the mouse and stores in button_over which button the cursor is on
 * (1 play, 2 shop, 3 profile, 4 options, 0 none). It returns that button's Game1 screen id when
 * the left button is down over it. Render draws the background and then only the hover image
 * picked by button_over.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;

namespace WindowsGame1
{
    class state_IntroState : GameState
    {
        Texture2D menu_background;

        Texture2D client_play;
        Texture2D client_shop;
        Texture2D client_profile;
        Texture2D client_options;

        int button_over = 0;

        float num;

        public override void Enter(ContentManager cont)
        {
            Content = cont;
            menu_background = Content.Load<Texture2D>("main");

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
            

            // Reset on each call so that leaving every button removes the highlight. The four
            // areas are disjoint, so at most one branch below sets it.
            button_over = 0;
            
            // PLAY button
            if (ms.X > 328 && ms.Y > 16 && ms.X < (467) && ms.Y < (68))
            {
                // The returned id picks the next screen; 0 stays on this menu.
                if (ms.LeftButton == ButtonState.Pressed)
                    return Game1.GAME;
                // Reached only while the button is not pressed, since a press returns first. The
                // bounds are strict, so the Play area is x 329-466 and y 17-67.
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
            
            return 0;
        }

        public override void Input()
        {

        }

        public override void Render(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.Default, RasterizerState.CullNone, null);

            spriteBatch.Draw(menu_background, new Rectangle(0, 0, 800, 480), Color.White);

            // The else-if chain draws at most one hover image. Each image rectangle starts at or
            // just outside its hit area's edges, e.g. Play is drawn at 328,15 with size 140 by 54.
            if (button_over == 1)
                spriteBatch.Draw(client_play, new Rectangle(328, 15, 140, 54), Color.White);
            else if (button_over == 2)
                spriteBatch.Draw(client_shop, new Rectangle(532, 42, 90, 27), Color.White);
            else if (button_over == 3)
                spriteBatch.Draw(client_profile, new Rectangle(623, 42, 90, 27), Color.White);
            else if (button_over == 4)
                spriteBatch.Draw(client_options, new Rectangle(714, 42, 69, 27), Color.White);


            spriteBatch.End();
        }
    }
}
