/*
 * Holds screens by name and runs them as an XNA drawable game component. AddScreen links a screen
 * to the manager and loads its content before storing it. SwapScreen and each screen's own Update
 * then move screens through their states. The static screen width, height and centre are set in
 * LoadContent from the viewport and are read elsewhere, for example by Camera2D's transform, so
 * they are zero until LoadContent runs. Screens are visited in the dictionary's enumeration order,
 * which is also their draw order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;

namespace XNALibrary
{
    /// <summary>
    /// Owns the named screens, updates every screen that is neither Hidden nor CoveredBy and
    /// draws every screen that is not Hidden.
    /// </summary>
    public class ScreenManager : DrawableGameComponent
    {
        /// <summary>
        /// Names must be unique; Dictionary.Add throws if AddScreen is given a name that is already
        /// present.
        /// </summary>
        Dictionary<string, Screen> screens = new Dictionary<string, Screen>();

        public string[] Screens { get { return screens.Keys.ToArray(); } }

        Rectangle safeArea;
        public Rectangle SafeArea { get { return safeArea; } }

        InputManager input;
        AudioManager audioManager;
        ContentManager content;
        SpriteBatch spriteBatch;
        GraphicsDeviceManager graphics;
        Text gameText;
        PlayerData player;
        private static int screenWidth;
        private static int screenHeight;
        /// <summary>
        /// These are static, so every ScreenManager instance shares them, and the last LoadContent
        /// to run sets them.
        /// </summary>
        private static Vector2 screenCenter;

        public InputManager Input { get { return input; } set { input = value; } }
        public AudioManager AudioManager { get { return audioManager; } set { audioManager = value; } }
        public ContentManager Content { get { return content; } set { content = value; } }
        public SpriteBatch SpriteBatch { get { return spriteBatch; } set { spriteBatch = value; } }
        public GraphicsDeviceManager Graphics { get { return graphics; } }
        public Text GameText { get { return gameText; } set { gameText = value; } }
        public PlayerData Player { get { return player; } set { player = value; } }

        public static int ScreenWidth { get { return screenWidth; } set { screenWidth = value; } }
        public static int ScreenHeight { get { return screenHeight; } set { screenHeight = value; } }
        public static Vector2 ScreenCenter { get { return screenCenter; } }

        public ScreenManager(Game game, InputManager input, AudioManager audioManager, ContentManager content, GraphicsDeviceManager graphics)
            : base(game)
        {
            this.input = input;
            this.audioManager = audioManager;
            this.content = content;
            this.graphics = graphics;
            // The font is only named here; Text.LoadContent, called from this class's LoadContent,
            // loads it.
            this.gameText = new Text(this, "Arial");
            this.player = new PlayerData();

            // The title-safe area comes from the device passed in, before graphics is replaced by
            // the game's registered IGraphicsDeviceManager service.
            safeArea = this.graphics.GraphicsDevice.Viewport.TitleSafeArea;
            this.graphics = (GraphicsDeviceManager)base.Game.Services.GetService(typeof(IGraphicsDeviceManager));
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(graphics.GraphicsDevice);
            gameText.LoadContent();
            // Changing the loaded font's line spacing affects every caller that draws through
            // GameText.
            gameText.Font.LineSpacing += 5;
            screenWidth = graphics.GraphicsDevice.Viewport.Width;
            screenHeight = graphics.GraphicsDevice.Viewport.Height;
            // Uses integer division: a 1280x720 viewport gives the centre (640, 360), and an odd
            // width such as 801 gives 400.
            screenCenter = new Vector2(screenWidth / 2, screenHeight / 2);

            foreach (KeyValuePair<string, Screen> kvp in screens)
            {
                // Screens added before this point were already loaded by AddScreen; any of them
                // still Hidden are loaded again here.
                if (kvp.Value.CurrentScreenState == Screen.ScreenState.Hidden)
                {
                    kvp.Value.LoadContent();
                }
            }

            base.LoadContent();
        }

        public override void Update(GameTime gameTime)
        {
            // CoveredBy screens are skipped, so a screen beneath a popup stays frozen while Draw
            // still shows it.
            for (int i = 0; i < screens.Values.Count(); i++)
            {
                if (screens.Values.ElementAt(i).CurrentScreenState != Screen.ScreenState.Hidden && screens.Values.ElementAt(i).CurrentScreenState != Screen.ScreenState.CoveredBy)
                {
                    screens.Values.ElementAt(i).Update(gameTime);
                }
            }

            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            // The shared SpriteBatch is handed to each screen that is not Hidden; this method
            // itself calls no Begin or End.
            for (int i = 0; i < screens.Values.Count(); i++)
            {
                if (screens.Values.ElementAt(i).CurrentScreenState != Screen.ScreenState.Hidden)
                {
                    screens.Values.ElementAt(i).Draw(spriteBatch);
                }
            }
        }

        public void AddScreen(string name, Screen screen)
        {
            // The manager is set before LoadContent so the screen's loading code can reach Content
            // and the other services through it.
            screen.ScreenManager = this;
            screen.LoadContent();
            screens.Add(name, screen);
        }

        public void SwapScreen(string fromScreen, string toScreen)
        {
            // A popup target leaves the old screen CoveredBy, which stops its Update but still
            // draws it beneath the popup. Any other target fades the old screen out. Both names
            // must exist, or the dictionary throws.
            if (!screens[toScreen].IsPopup)
                screens[fromScreen].CurrentScreenState = Screen.ScreenState.TransitionOff;
            else
                screens[fromScreen].CurrentScreenState = Screen.ScreenState.CoveredBy;

            screens[toScreen].CurrentScreenState = Screen.ScreenState.TransitionOn;
        }

        public void ReplaceScreen(string oldScreenName, string newScreenName, Screen newScreen)
        {
            // Remove does nothing for a missing name. The new screen is then linked, loaded and
            // stored in whatever state it holds, and nothing from the old screen's state is
            // carried over.
            screens.Remove(oldScreenName);        
            AddScreen(newScreenName, newScreen);
        }
    }
}
