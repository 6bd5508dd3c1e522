using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using XNALibrary;

namespace HangemHigh
{
    /// <summary>
    /// Sets up the input, audio and screen managers and the game's screens.
    /// </summary>
    public class Game : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Rounds played and won, shown as the score "won/total".
        /// </summary>
        public static int total;
        public static int won;

        GraphicsDeviceManager graphics;
        InputManager input;
        AudioManager audioManager;
        ScreenManager screenManager;

        public Game()
        {
            graphics = new GraphicsDeviceManager(this);
            // The screens' layout is made for 1280x720.
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            Content.RootDirectory = "Content";
        }

        protected override void Initialize()
        {
            // The graphics device exists here, and ScreenManager's constructor reads it.
            input = new InputManager(this);
            audioManager = new AudioManager(Content);
            screenManager = new ScreenManager(this, input, audioManager, Content, graphics);
            // Input is added first, so the screens read this update's state.
            Components.Add(input);
            Components.Add(screenManager);
            base.Initialize();
        }

        protected override void LoadContent()
        {
            // ScreenManager.LoadContent has read the screen size that the screens lay out by.
            screenManager.AddScreen("Intro", new IntroScreen(screenManager));
            screenManager.AddScreen("Title", new TitleScreen(screenManager));
            screenManager.AddScreen("MainMenu", new MainMenuScreen(screenManager));
            screenManager.AddScreen("Credits", new CreditsScreen(screenManager));
            screenManager.AddScreen("Options", new OptionsScreen(screenManager));
            screenManager.AddScreen("Difficulty", new DifficultyScreen(screenManager));
            base.LoadContent();
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            base.Draw(gameTime);
        }
    }
}
