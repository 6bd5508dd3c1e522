/*
 * A main menu with four entries: New Game, Credits, Options and Exit. Up and down move the
 * selection with wrap-around, and A or Enter opens the chosen screen. Exit instead opens a confirm
 * prompt, which takes over input until it is closed. Each entry is drawn at its own position and
 * slight tilt over a full-screen backdrop, with the selected one in a different colour.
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
    public class MainMenuScreen : MenuScreen
    {
        public Sprite background;
        public Sprite confirm;

        public bool confirmScreen = false;

        public MainMenuScreen(ScreenManager screenManager)
        {
            this.screenManager = screenManager;
            // The menu starts Hidden rather than Active, and input is only read in the Active
            // state.
            currentScreenState = ScreenState.Hidden;
            menuEntries = new List<MenuEntry>();

            background = new Sprite();
            confirm = new Sprite();
            // Each entry gets a hand-placed position and a small tilt, given in degrees and
            // converted to radians. The order here fixes the indices that HandleMenuSelection
            // switches on.
            menuEntries.Add(new MenuEntry(0,"New Game", new Vector2(820,190), MathHelper.ToRadians(2.3f)));
            menuEntries.Add(new MenuEntry(0,"Credits", new Vector2(819,300), MathHelper.ToRadians(0.9f)));
            menuEntries.Add(new MenuEntry(0,"Options", new Vector2(820,409), MathHelper.ToRadians(-2.4f)));
            menuEntries.Add(new MenuEntry(0,"Exit", new Vector2(822, 521), MathHelper.ToRadians(1f)));
        }

        public override void LoadContent()
        {
            background.LoadContent(screenManager.Content, "mainbackdrop");
            confirm.LoadContent(screenManager.Content, "ConfirmExit");
            base.LoadContent();
        }

        public override void HandleMenuInput()
        {
            if (currentScreenState == ScreenState.Active)
            {
                if (!confirmScreen)
                {
                    // Moving past either end wraps around. Up from 0 gives -1, which becomes Count
                    // - 1 (3), and down from 3 gives 4, which becomes 0.
                    if (screenManager.Input.keyPressed(Keys.Up)
                        || screenManager.Input.ButtonPressed(screenManager.Player.Index, Buttons.DPadUp)
                        || screenManager.Input.ThumbStickTimedUp(screenManager.Player.Index, false))
                    {
                        screenManager.AudioManager.PlaySound("Click");
                        selectedEntry--;

                    }

                    if (screenManager.Input.keyPressed(Keys.Down)
                        || screenManager.Input.ButtonPressed(screenManager.Player.Index, Buttons.DPadDown)
                        || screenManager.Input.ThumbStickTimedDown(screenManager.Player.Index, false))
                    {
                        screenManager.AudioManager.PlaySound("Click");
                        selectedEntry++;
                    }

                    if (selectedEntry < 0)
                        selectedEntry = menuEntries.Count - 1;

                    if (selectedEntry > menuEntries.Count - 1)
                        selectedEntry = 0;
                    // Selection is checked after the wrap, so the switch always sees an index from
                    // 0 to 3.
                    HandleMenuSelection();
                }
                else
                {
                    // In the prompt A or Enter exits the game, B or Escape cancels.
                    if (screenManager.Input.ButtonPressed(screenManager.Player.Index, Buttons.A)
                        || screenManager.Input.keyPressed(Keys.Enter))
                    {
                        // Exits the game straight away from the prompt, with no further step.
                        screenManager.Game.Exit();
                    }
                    if (screenManager.Input.ButtonPressed(screenManager.Player.Index, Buttons.B)
                        || screenManager.Input.keyPressed(Keys.Escape))
                    {
                        confirmScreen = false;
                    }
                }
            }
        }
        public void HandleMenuSelection()
        {
            // Only indices 0 to 3 have cases. Index 3 does not leave the screen but opens the exit
            // prompt, which HandleMenuInput handles from its next call on.
            if (screenManager.Input.ButtonPressed(screenManager.Player.Index, Buttons.A)
                || screenManager.Input.keyPressed(Keys.Enter))
                switch (selectedEntry)
                {
                    case 0:
                        screenManager.SwapScreen("MainMenu", "Difficulty");
                        break;

                    case 1:
                        screenManager.SwapScreen("MainMenu", "Credits");
                        break;

                    case 2:
                        screenManager.SwapScreen("MainMenu", "Options");
                        break;

                    case 3:
                        confirmScreen = true;
                        break;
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
            background.Draw(spriteBatch,0,0,ScreenManager.ScreenWidth,ScreenManager.ScreenHeight, new Color(Color.White,this.TransitionAlpha));
            for (int i = 0; i < menuEntries.Count(); i++)
            {
                // The selected entry is drawn in Wheat and the others in Black, all faded with
                // TransitionAlpha.
                if (i == selectedEntry)
                {
                    screenManager.GameText.Draw(menuEntries[i].EntryText, menuEntries[i].Position, new Color(Color.Wheat, this.TransitionAlpha), menuEntries[i].Rotation);
                }
                                else screenManager.GameText.Draw(menuEntries[i].EntryText, menuEntries[i].Position, new Color(Color.Black, this.TransitionAlpha), menuEntries[i].Rotation);
            }
            if (confirmScreen)
            {
                confirm.Position = ScreenManager.ScreenCenter;
                // The prompt is drawn without the TransitionAlpha colour used for the backdrop and
                // the entries.
                confirm.Draw(spriteBatch);
            }
            spriteBatch.End();

            base.Draw(spriteBatch);
        }
    }
}
