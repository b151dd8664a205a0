/*
 * Title screen: draws the menu image stretched to 800×480 and, each frame, returns
 * Game1.MAIN_STAGE while Enter is held and 0 otherwise. It begins and ends its own sprite batch.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace WindowsGame1
{
    class state_MainMenu : GameState
    {
        Texture2D    menu_background;

        float num;

        public override void Enter(ContentManager cont)
        {
            Content = cont;
            num = 0;
            menu_background = Content.Load<Texture2D>("menu");
        }

        public override void Exit()
        {
        }

        public override int Update(GameTime gameTime)
        {
            // Keyboard state is polled, so the code is returned on every frame Enter is held;
            // Game1 leaves this screen on the first.
            if (Keyboard.GetState().IsKeyDown(Keys.Enter))
            {
                // MAIN_STAGE opens state_IntroState.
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

            spriteBatch.End();
        }
    }

}
