/*
 * Shows a full-screen credits image and goes back to the main menu when a confirm or back key is
 * pressed. Input is only read while the screen is Active, so presses during a fade are ignored.
 * Update polls input before the base update. Draw tints the image with TransitionAlpha so it fades
 * along with the screen transition.
 */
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
    public class CreditsScreen : Screen
    {
        public Sprite background;
        /// <summary>
        /// The name the screen is added under, which it swaps from.
        /// </summary>
        protected string screenName = "Credits";
        public CreditsScreen(ScreenManager screenManager)
        {
            this.screenManager = screenManager;
            background = new Sprite();
        }
        public override void LoadContent()
        {
            // The image is stretched to ScreenWidth by ScreenHeight in Draw, whatever the asset's
            // own size.
            background.LoadContent(screenManager.Content, "CreditsScreen");
            base.LoadContent();
        }
        public override void HandleInput()
        {
            if (CurrentScreenState != ScreenState.Active)
                return;
            // A, B, Enter and Escape go back to the main menu; credits have no other action.
            if(screenManager.Input.ButtonPressed(screenManager.Player.Index, Buttons.A) ||
                screenManager.Input.ButtonPressed(screenManager.Player.Index, Buttons.B) ||
                screenManager.Input.keyPressed(Keys.Enter) || screenManager.Input.keyPressed(Keys.Escape))
                {
                    screenManager.SwapScreen(screenName, "MainMenu");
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
            // Building the colour from White and TransitionAlpha changes only the image's opacity,
            // so it fades in and out with the screen while keeping its own colours.
            background.Draw(spriteBatch,0,0,ScreenManager.ScreenWidth,ScreenManager.ScreenHeight, new Color(Color.White, this.TransitionAlpha));

            spriteBatch.End();

            base.Draw(spriteBatch);
        }
    }
}
