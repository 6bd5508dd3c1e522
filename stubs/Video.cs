// Stand-in for XNA's video playback: MonoGame DesktopGL declares Video and VideoPlayer but does
// not play them. This Video is only a length and one blank frame, read by VideoReader from an XNB
// file (Content/DalvaLin.xnb); VideoPlayer shows that frame until the length has run.
using System;
using System.Diagnostics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Media
{
    public class Video
    {
        private TimeSpan duration;
        private Texture2D frame;

        public TimeSpan Duration
        {
            get { return duration; }
        }

        public Texture2D Frame
        {
            get { return frame; }
        }

        public Video(TimeSpan duration, Texture2D frame)
        {
            this.duration = duration;
            this.frame = frame;
        }
    }

    public class VideoPlayer
    {
        private Video video;
        private Stopwatch clock = new Stopwatch();

        /// <summary>
        /// Playing until the video's length has run since Play, then Stopped.
        /// </summary>
        public MediaState State
        {
            get
            {
                if (video != null && clock.Elapsed < video.Duration)
                    return MediaState.Playing;
                return MediaState.Stopped;
            }
        }

        public void Play(Video video)
        {
            this.video = video;
            clock.Restart();
        }

        public Texture2D GetTexture()
        {
            return video.Frame;
        }
    }

    /// <summary>
    /// Reads the length in milliseconds and the frame's width and height.
    /// </summary>
    public class VideoReader : ContentTypeReader<Video>
    {
        protected override Video Read(ContentReader input, Video existingInstance)
        {
            TimeSpan duration = TimeSpan.FromMilliseconds(input.ReadInt32());
            int width = input.ReadInt32();
            int height = input.ReadInt32();
            IGraphicsDeviceService graphics = (IGraphicsDeviceService)input.ContentManager.ServiceProvider.GetService(typeof(IGraphicsDeviceService));
            return new Video(duration, new Texture2D(graphics.GraphicsDevice, width, height));
        }
    }
}
