/*
 * Base for every screen Game1 switches between: the public fields are the values Game1 copies in
 * and out in ChangeState, and the value Update returns is read as a transition code.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace WindowsGame1
{
    public abstract class GameState
    {
        public int score;
        public int hat;
        public int volume = 80;
        public bool mutes;
        protected ContentManager Content;


        public GameState()
        {

        }

        public virtual void Enter(ContentManager cont)
        {

        }

        public virtual void Exit()
        {

        }

        public virtual int Update(GameTime gameTime)
        {
            // 0 matches none of Game1's codes, so a state that does not override Update never
            // leaves.
            return 0;
        }

        public virtual void Input()
        {

        }

        public virtual void Render(SpriteBatch spriteBatch)
        {

        }
    }
}
