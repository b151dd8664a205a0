/*
 * Runs the game as a state machine: each frame it asks the current GameState for an integer code,
 * and a code matching one of the constants below swaps in a fresh state through ChangeState, while
 * any other code keeps the current one. Game1 holds the values that outlive a single state (hat
 * choice, volume, mute and the last score), copying them out of the state being left and into the
 * state being entered. On END_GAME it also keeps the best score in config.txt.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.IO;

namespace WindowsGame1
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        public const int MAIN_MENU = 1;
        public const int GAME = 2;
        public const int END_GAME = 3;
        public const int PROFILE = 4;
        public const int SHOP = 5;
        public const int OPTIONS = 6;
        public const int MAIN_STAGE = 7;
        /// <summary>
        /// Set only when a game ends; ChangeState gives it to every new state as score, so it is 0
        /// until the first run finishes.
        /// </summary>
        public int GameScore;

        private GraphicsDeviceManager graphics;
        /// <summary>
        /// Set in the constructor and afterwards replaced only by ChangeState, so Update and Draw
        /// always have a state to call.
        /// </summary>
        private GameState currentState;
        private SpriteBatch spriteBatch;
        private int hat;
        private bool mute;
        private int volume = 80;

        public Game1()
        {
            // Only constructed here; its Enter, which loads content, runs later in Initialize.
            currentState = new state_MainMenu();
            graphics = new GraphicsDeviceManager(this);

            Content.RootDirectory = "Content";

            Window.Title = "Ok, Featuring Rammus";
        }

        protected override void Initialize()
        {
            currentState.Enter(Content);
            IsMouseVisible = true;
            base.Initialize();
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
        }

        protected override void UnloadContent()
        {
            
        }

        protected override void Update(GameTime gameTime)
        {
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
                this.Exit();
            int nextState = currentState.Update(gameTime);
            if (nextState == MAIN_MENU)
            {
                ChangeState(new state_MainMenu());
            }
            else if (nextState == GAME)
            {
                ChangeState(new state_Game());
            }
            else if (nextState == END_GAME)
            { // if lose

                // The cast requires that the state which returned END_GAME be a state_Game; any
                // other type throws InvalidCastException here.
                GameScore = ((state_Game)currentState).SCORE;

                // config.txt holds the best score as one integer on its first line. The file must
                // exist, and an empty file reads as 0 because Convert.ToInt32 maps a null string
                // to 0. Example: stored 900, this run 1200, so the file is rewritten to 1200; a
                // run of 800 leaves it alone.
                StreamReader sr = new StreamReader("config.txt");
                int result = Convert.ToInt32(sr.ReadLine());
                sr.Close();

                if (GameScore > result)
                {
                    StreamWriter sw = new StreamWriter("config.txt");
                    sw.Write(GameScore.ToString());
                    sw.Close();
                }

                ChangeState(new state_EndGame());
            }
            else if (nextState == PROFILE)
            {            
                ChangeState(new state_Profile());
               
            }
            else if (nextState == MAIN_STAGE)
            {
                ChangeState(new state_IntroState());

            }
            else if (nextState == SHOP)
            {
                ChangeState(new state_shop());
            }
            else if (nextState == OPTIONS)
            {
                ChangeState(new state_Options());
            }

            base.Update(gameTime);
        }
       
        /// <summary>
        /// Values are read from the old state before its Exit and written into the new state before
        /// its Enter, because Enter is where states use them (state_Game picks its hat texture and
        /// sound volume there). Only a shop state supplies hat and only an Options state supplies
        /// volume and mute; a type not tested below receives nothing but score.
        /// </summary>
        public void ChangeState(GameState newState)
        {
            if (currentState.GetType() == typeof(state_shop))
            {
                hat = currentState.hat;
            }
            if (currentState.GetType() == typeof(state_Options))
            {
                volume = currentState.volume;
                mute = currentState.mutes;
            }
            if (newState.GetType() == typeof(state_Options))
            {
                newState.volume = volume;
                newState.mutes = mute;
            }
            if (newState.GetType() == typeof(state_shop))
            {
                newState.hat = hat;
            }
            if (newState.GetType() == typeof(state_EndGame))
            {
                newState.volume = volume;
                newState.mutes = mute;
            }
            if (newState.GetType() == typeof(state_Game))
            {
                newState.hat = hat;
                newState.volume = volume;
                newState.mutes = mute;
            }


            currentState.Exit();
            currentState = newState;
            // Assigned before Enter so Enter can read or replace it; state_Profile replaces it
            // with the value from config.txt.
            currentState.score = GameScore;
            currentState.Enter(Content);


        }

        protected override void Draw(GameTime gameTime)
        {
            // Clears to a fixed RGB colour; the batch reaches Render without Begin, so each state
            // must call Begin and End itself.
            GraphicsDevice.Clear(new Microsoft.Xna.Framework.Color(150, 214, 255));
            currentState.Render(spriteBatch);
            base.Draw(gameTime);
        }
    }
}
