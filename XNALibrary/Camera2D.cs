using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace XNALibrary
{
    /// <summary>
    /// Camera whose transform maps world space to screen space. It reads the static screen size
    /// from ScreenManager, so it needs ScreenManager.LoadContent to have run first.
    /// </summary>
    public class Camera2D
    {
        public ScreenManager screenManager;
        private Vector2 differencePos = new Vector2(0, 0);
        private Vector2 differenceSize = new Vector2(0, 0);
        private Rectangle zoomTarget;
        private TimeSpan zoomTime;
        private Matrix transform;
        private Vector2 position;
        private float rotation;
        float scale = 1;

        public Matrix getTransform()
        {
            // XNA multiplies row vectors, so the steps run left to right: move position to the
            // origin, rotate, scale, then offset by the screen centre, where position shows.
            return transform = Matrix.CreateTranslation(new Vector3(-position, 0)) *
                Matrix.CreateRotationZ(rotation) *
                Matrix.CreateScale(new Vector3(scale, scale, 0)) *
                Matrix.CreateTranslation(new Vector3(ScreenManager.ScreenCenter, 0));
        }

        public float Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        public float Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        public Camera2D(float scale, Vector2 position, float rotation)
        {
            this.scale = scale;
            this.position = position;
            this.rotation = rotation;
        }

        /// <summary>
        /// Each call moves position by the share of differencePos that this frame's time covers.
        /// For example, 16 ms of a 1000 ms totalTime adds 1.6% of the offset.
        /// </summary>
        public void Zoom(Rectangle zoomRect, GameTime gameTime, TimeSpan totalTime)
        {
            float height = ScreenManager.ScreenHeight / scale;
            float width = ScreenManager.ScreenWidth / scale;
            Rectangle cameraViewRect = new Rectangle((int)position.X, (int)position.Y, (int)width, (int)height);


            // The offset is taken while differencePos is zero or when the target changes; later
            // calls with the same target keep using it.
            if (differencePos.Length() == 0 || zoomRect != zoomTarget)
            {
                zoomTarget = zoomRect;
                zoomTime = TimeSpan.Zero;
                differencePos = new Vector2(zoomRect.X + zoomRect.Width / 2 - position.X, zoomRect.Y + zoomRect.Height / 2 - position.Y);
                differenceSize = new Vector2(cameraViewRect.Width - zoomRect.Width, cameraViewRect.Height - zoomRect.Height);
            }

            position.X += (float)(gameTime.ElapsedGameTime.TotalMilliseconds / totalTime.TotalMilliseconds) * differencePos.X;
            position.Y += (float)(gameTime.ElapsedGameTime.TotalMilliseconds / totalTime.TotalMilliseconds) * differencePos.Y;
            zoomTime += gameTime.ElapsedGameTime;
            // Once totalTime has run, the camera stops on the target and the offset is reset.
            if (zoomTime >= totalTime)
            {
                position = new Vector2(zoomRect.X + zoomRect.Width / 2, zoomRect.Y + zoomRect.Height / 2);
                differencePos = Vector2.Zero;
            }
        }
    }
}
