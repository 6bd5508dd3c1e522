/*
 * Shows the title image and waits for A from any of the four gamepads or from the keyboard. The
 * pad that pressed A becomes the player's index for later screens, and the screen then swaps to
 * the main menu. Input is ignored until the screen is Active.
 */
using System;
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
    public class TitleScreen : Screen
    {
        public Sprite background;

        public TitleScreen(ScreenManager screenManager)
        {
            this.screenManager = screenManager;
            background = new Sprite();
        }
        public override void LoadContent()
        {
            background.LoadContent(screenManager.Content, "title");
            base.LoadContent();
        }
        public override void HandleInput()
        {
            if (currentScreenState != ScreenState.Active)
                return;
            // The keyboard test is inside the loop, so a keyboard A is seen at i = 0 and sets
            // PlayerIndex.One. break stops at the first match.
            for(int i = 0; i < 4; i++)
                if (screenManager.Input.ButtonPressed((PlayerIndex)i, Buttons.A) ||
                    screenManager.Input.keyPressed(Keys.A))
                {
                    screenManager.Player.Index = (PlayerIndex)i;
                    screenManager.SwapScreen("Title", "MainMenu");
                    break;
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
            background.Draw(spriteBatch, new Rectangle(0, 0, ScreenManager.ScreenWidth, ScreenManager.ScreenHeight), new Color(Color.White,this.TransitionAlpha));
            // base.Draw runs between Begin and End here, so anything it draws goes into this same
            // batch.
            base.Draw(spriteBatch);
            spriteBatch.End();
        }
    }
}
