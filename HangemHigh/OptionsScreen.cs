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
            screenName = "Options";
        }
        public override void LoadContent()
        {
            background.LoadContent(screenManager.Content, "OptionsScreen");
        }
    }
}
