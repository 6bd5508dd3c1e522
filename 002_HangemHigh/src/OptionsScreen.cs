using Microsoft.Xna.Framework.Input;
using XNALibrary;

namespace HangemHigh
{
    /// <summary>
    /// The game names no option to set, so this screen is the credits screen with its own
    /// backdrop and name.
    /// </summary>
    public class OptionsScreen : CreditsScreen
    {
        public OptionsScreen(ScreenManager screenManager)
            : base(screenManager)
        {
        }
        public override void LoadContent()
        {
            background.LoadContent(screenManager.Content, "OptionsScreen");
        }
        public override void HandleInput()
        {
            if (CurrentScreenState != ScreenState.Active)
                return;
            // A, B, Enter and Escape go back to the main menu.
            if (screenManager.Input.ButtonPressed(screenManager.Player.Index, Buttons.A) ||
                screenManager.Input.ButtonPressed(screenManager.Player.Index, Buttons.B) ||
                screenManager.Input.keyPressed(Keys.Enter) || screenManager.Input.keyPressed(Keys.Escape))
            {
                screenManager.SwapScreen("Options", "MainMenu");
            }
        }
    }
}
