/*
 * Plays an intro video full-screen and hands over to the title screen when playback stops.
 * LoadContent starts the VideoPlayer at once. Update watches the player's state and swaps "Intro"
 * for "Title" once the screen is Active. While the video runs, Draw copies the player's current
 * frame into a texture every frame.
 */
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
    public class IntroScreen : Screen
    {
        public VideoPlayer player;
        public Texture2D companyVideoTexture;
        public Video companyVideo;
        public Rectangle videoRect;

        public IntroScreen(ScreenManager screenManager)
        {
            this.screenManager = screenManager;
            // The screen starts in TransitionOn, so it begins fading in as soon as it is added.
            this.CurrentScreenState = ScreenState.TransitionOn;
        }

        public override void LoadContent()
        {
            companyVideo = screenManager.Content.Load<Video>("DalvaLin");
            player = new VideoPlayer();
            player.Play(companyVideo);

            videoRect = new Rectangle(0, 0, ScreenManager.ScreenWidth, ScreenManager.ScreenHeight);
            base.LoadContent();
        }

        public override void Update(GameTime gameTime)
        {
            // A stopped player means the video ended, so the title screen takes over, once.
            if (player.State == MediaState.Stopped && CurrentScreenState == ScreenState.Active)
            {
                screenManager.SwapScreen("Intro", "Title");
            }
            base.Update(gameTime);
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();
            // After playback stops, the last fetched frame is kept and drawn again, so the final
            // image stays visible while the screen fades out.
            if (player.State != MediaState.Stopped)
                companyVideoTexture = player.GetTexture();
            spriteBatch.Draw(companyVideoTexture, videoRect, new Color(Color.White, this.TransitionAlpha));
            spriteBatch.End();
        }
    }
}
