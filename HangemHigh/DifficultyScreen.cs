/*
 * A menu screen for choosing how hard a round will be. Each update, HandleMenuInput runs only
 * while the screen is Active. It leaves cursor movement to the base class and plays a click
 * whenever the selection changes. On A or Enter it stores the selected index as the player's
 * difficulty, registers a new MainGameScreen under "MainGame" and swaps to it. On B it swaps back
 * to the main menu. Draw stretches the backdrop over the whole screen and draws the entries faded
 * by TransitionAlpha.
 */
using System;
using System.Collections.Generic;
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
    /// Three entries; selectedEntry is the difficulty they set: 0 Easy, 1 Medium, 2 Hard.
    /// </summary>
    public class DifficultyScreen : MenuScreen
    {
        public Sprite background;

        /// <summary>
        /// The screen starts Hidden, and a hidden screen is neither updated nor drawn until a swap
        /// brings it on.
        /// </summary>
        public DifficultyScreen(ScreenManager screenManager)
        {
            this.screenManager = screenManager;
            currentScreenState = ScreenState.Hidden;
            menuEntries = new List<MenuEntry>();

            background = new Sprite();
            // Laid out like the main menu's first three entries.
            menuEntries.Add(new MenuEntry(0, "Easy", new Vector2(820, 190), MathHelper.ToRadians(2.3f)));
            menuEntries.Add(new MenuEntry(1, "Medium", new Vector2(819, 300), MathHelper.ToRadians(0.9f)));
            menuEntries.Add(new MenuEntry(2, "Hard", new Vector2(820, 409), MathHelper.ToRadians(-2.4f)));
        }

        public override void LoadContent()
        {
            background.LoadContent(screenManager.Content, "mainbackdrop");
            base.LoadContent();
        }

        public override void HandleMenuInput()
        {
            // This returns while fading in or out, so a press during a transition cannot start a
            // second swap.
            if (currentScreenState != ScreenState.Active)
                return;
            // The base moves and wraps the selection; every move plays the click.
            int previousEntry = selectedEntry;
            base.HandleMenuInput();
            if (selectedEntry != previousEntry)
                screenManager.AudioManager.PlaySound("Click");

            if (screenManager.Input.ButtonPressed(screenManager.Player.Index, Buttons.A)
                || screenManager.Input.keyPressed(Keys.Enter))
            {
                // A fresh round reads its phrase from the list of the chosen difficulty.
                screenManager.Player.Difficulty = selectedEntry;
                // A new instance replaces whatever was registered as "MainGame", so each round
                // starts from fresh state. The replace has to come before the swap, or the swap
                // would bring on the old round.
                screenManager.ReplaceScreen("MainGame", "MainGame", new MainGameScreen(screenManager));
                screenManager.SwapScreen("Difficulty", "MainGame");
            }
            else if (screenManager.Input.ButtonPressed(screenManager.Player.Index, Buttons.B))
            {
                // Only the controller's B button goes back; the keyboard has no matching key here.
                screenManager.SwapScreen("Difficulty", "MainMenu");
            }
        }

        public override void Update(GameTime gameTime)
        {
            HandleMenuInput();
            base.Update(gameTime);
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();
            // The backdrop fills the full screen size whatever the texture's own size, and it
            // fades together with the entries.
            background.Draw(spriteBatch, 0, 0, ScreenManager.ScreenWidth, ScreenManager.ScreenHeight, new Color(Color.White, this.TransitionAlpha));
            for (int i = 0; i < menuEntries.Count(); i++)
            {
                // The selected entry is drawn in Wheat and every other entry in Black, with the
                // same alpha as the backdrop.
                if (i == selectedEntry)
                    screenManager.GameText.Draw(menuEntries[i].EntryText, menuEntries[i].Position, new Color(Color.Wheat, this.TransitionAlpha), menuEntries[i].Rotation);
                else
                    screenManager.GameText.Draw(menuEntries[i].EntryText, menuEntries[i].Position, new Color(Color.Black, this.TransitionAlpha), menuEntries[i].Rotation);
            }
            spriteBatch.End();

            base.Draw(spriteBatch);
        }
    }
}
