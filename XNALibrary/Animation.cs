/*
 * Stores one named clip for Sprite: a frame range, whether playback wraps, and a tint.
 * Sprite.AddAnimation builds these, and Sprite.PlayAnimation copies all four values into the
 * sprite's own fields, so edits made to an Animation later reach the sprite only when
 * PlayAnimation runs again.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace XNALibrary
{
    public class Animation
    {
        private int animationStart;
        private int animationStop;
        private bool animationLoopBack;
        private Color animationTint;

        public int AnimationStart
        {
            get { return animationStart; }
            set { animationStart = value; }
        }
        public int AnimationStop
        {
            get { return animationStop; }
            set { animationStop = value; }
        }
        public bool AnimationLoopBack
        {
            get { return animationLoopBack; }
            set { animationLoopBack = value; }
        }
        public Color AnimationTint
        {
            get { return animationTint; }
            set { animationTint = value; }
        }

        /// <summary>
        /// No checks are made here, and Sprite's FrameStart/FrameStop clamps are not applied when
        /// these values are copied.
        /// </summary>
        public Animation(int start, int stop, bool loopBack, Color tint)
        {
            animationStart = start;
            animationStop = stop;
            animationLoopBack = loopBack;
            animationTint = tint;            
        }
    }
}
