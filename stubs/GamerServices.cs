// Stand-in for Microsoft.Xna.Framework.GamerServices, which MonoGame does not have. There is no
// marketplace here, so Guide answers that the game is the trial (unpaid); only a test's own call
// may set IsTrialMode otherwise.
namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        private static bool isTrialMode = true;

        /// <summary>
        /// The marketplace's answer to "is this the trial?".
        /// </summary>
        public static bool IsTrialMode
        {
            get { return isTrialMode; }
            set { isTrialMode = value; }
        }
    }

    /// <summary>
    /// Holds nothing: PlayerData only keeps one.
    /// </summary>
    public class GamerProfile
    {
    }
}
