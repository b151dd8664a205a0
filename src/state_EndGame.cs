/*
 * Shows the defeat screen. Enter plays a defeat sound unless muted and loads the background, digit
 * font and two hover images. Update polls the mouse, records which of two buttons is under the
 * cursor, and returns Game1.GAME or Game1.MAIN_STAGE on a press over one, or 0 otherwise. Render
 * draws the background, the hover image for the button the latest Update flagged, and the shared
 * score as digits.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;

namespace WindowsGame1
{
    class state_EndGame : GameState
    {

        Texture2D endgame_background;
        Texture2D numbers;
        Texture2D home;
        Texture2D replay;

        bool bHome = false;
        bool bReplay = false;

        SoundEffect soundEffect;
        SoundEffectInstance inst;

        public override void Enter(ContentManager cont)
        {
            Content = cont;
            if (!mutes)
            {
                soundEffect = Content.Load<SoundEffect>("DefeatSound");
                inst = soundEffect.CreateInstance();
                // volume is scaled by 0.01 into the 0-to-1 range that SoundEffectInstance uses, so
                // a volume of 70 plays at 0.7.
                inst.Volume = volume * 0.01f;
                inst.Play();
            }
            endgame_background = Content.Load<Texture2D>("endgame");
            numbers = Content.Load<Texture2D>("elofont");
            home = Content.Load<Texture2D>("home");
            replay = Content.Load<Texture2D>("playagain");
        }
        public override void Exit()
        {
        }

        public override int Update(GameTime gameTime)
        {

            // Both flags are cleared on each call, so a highlight disappears as soon as the cursor
            // leaves. The two areas do not overlap, so at most one flag is set.
            bReplay = false;
            MouseState ms = Mouse.GetState();
            // Replay area is x 624 to 794 and y 441 to 473; a press there returns GAME.
            if (ms.X > 623)
            {
                if (ms.X < (795))
                {
                    if (ms.Y > 440)
                    {
                        if (ms.Y < (474))
                        {
                            bReplay = true;
                            if (ms.LeftButton == ButtonState.Pressed)
                                return Game1.GAME;
                        }
                    }
                }
            }

            // Home area is x 537 to 616 and y 441 to 473, next to replay, and a press there
            // returns MAIN_STAGE.
            bHome = false;
            if (ms.X > 536)
            {
                if (ms.X < (617))
                {
                    if (ms.Y > 440)
                    {
                        if (ms.Y < (474))
                        {
                            bHome = true;
                            if (ms.LeftButton == ButtonState.Pressed)
                                return Game1.MAIN_STAGE;
                        }
                    }
                }
            }

            return 0;
        }

        public override void Input()
        {

        }

        public override void Render(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.Default, RasterizerState.CullNone, null);

            spriteBatch.Draw(endgame_background, new Rectangle(0, 0, 800, 480), Color.White);

            // Each highlight image starts one pixel up and left of its strict hit bounds and is
            // wider, so it covers the button's edges. Replay hits x 624-794 and is drawn from 623
            // with width 173.
            if (bHome)
                spriteBatch.Draw(home, new Rectangle(536, 440, 82, 35), Color.White);
            if (bReplay)
                spriteBatch.Draw(replay, new Rectangle(623, 440, 173, 35), Color.White);
            DrawNumbers(spriteBatch, score, numbers, new Vector2(430, 245), 1.0f);
            
            spriteBatch.End();
        }

    /// <summary>
    /// Draws an integer from a horizontal strip of 17-by-20 digit cells, where cell d starts at x =
    /// d * 17. Character codes 48 to 57 ('0' to '9') become their digit. Any other character, such
    /// as a minus sign, is skipped but still takes a slot, since i counts every character. With
    /// Scaling 1, a score of 305 draws cell 3 at x 430, cell 0 at 447 and cell 5 at 464.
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
