using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using XNALibrary;

namespace HangemHigh
{
    /// <summary>
    /// The game names no option to set, so this screen only shows its backdrop.
    /// </summary>
    public class OptionsScreen : Screen
    {
        public Sprite background;
        public OptionsScreen(ScreenManager screenManager)
        {
            this.screenManager = screenManager;
            background = new Sprite();
        }
        public override void LoadContent()
        {
            background.LoadContent(screenManager.Content, "OptionsScreen");
            base.LoadContent();
        }
        public override void HandleInput()
        {
            if (CurrentScreenState != ScreenState.Active)
                return;
            // Both A and B go back to the main menu.
            if (screenManager.Input.ButtonPressed(screenManager.Player.Index, Buttons.A) ||
                screenManager.Input.ButtonPressed(screenManager.Player.Index, Buttons.B))
            {
                screenManager.SwapScreen("Options", "MainMenu");
            }

            base.HandleInput();
        }
        public override void Update(GameTime gameTime)
        {
            HandleInput();
            base.Update(gameTime);
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();
            background.Draw(spriteBatch, 0, 0, ScreenManager.ScreenWidth, ScreenManager.ScreenHeight, new Color(Color.White, this.TransitionAlpha));
            spriteBatch.End();

            base.Draw(spriteBatch);
        }
    }
}
