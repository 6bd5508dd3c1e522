/*
 * Draws a texture either as one image or as a grid-based sprite sheet, and animates through a
 * range of its frames. LoadContent must run before any Draw, since it loads the texture and first
 * sizes frameRect. Each Update then advances a fractional frame counter by elapsed time times fps,
 * wraps it or holds it at the end of the range, and turns it into the source rectangle that Draw
 * uses. Play, Stop and PlayAnimation set playback through spriteState, loopNumber and loopBack,
 * and ranges stored with AddAnimation can replace the current one.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace XNALibrary
{
    public class Sprite
    {
        public Texture2D texture;
        private int width;
        private int height;
        private SpriteEffects effect;
        private Color tint;
        private Color defaultTint;
        private float depth;
        private Vector2 position;
        private Vector2 origin;
        private Vector2 scale;
        private float rotation;
        private int rows;
        private int columns;
        private int frameWidth;
        private int frameHeight;
        private int frameNum;
        private float currentFrame;
        public float fps;
        private Rectangle frameRect;
        private Rectangle spriteRect;
        private int frameStart;
        private int frameStop;

        private Dictionary<string, Animation> animations = new Dictionary<string, Animation>();

        /// <summary>
        /// With frameNum 0 the sprite is a single image and these report the texture size recorded
        /// by LoadContent; otherwise they report the size of one frame.
        /// </summary>
        public int Width
        {
            get
            {
                if (frameNum == 0)
                    return width;
                else
                    return frameWidth;
            }
        }
        public int Height
        {
            get
            {
                if (frameNum == 0)
                    return height;
                else
                    return frameHeight;
            }
        }
        public SpriteEffects Effect
        {
            get { return effect; }
            set { effect = value; }
        }
        /// <summary>
        /// Setting Tint also updates defaultTint, which PlayAnimation("none") restores;
        /// PlayAnimation itself writes the tint field and leaves defaultTint alone.
        /// </summary>
        public Color Tint
        {
            get { return tint; }
            set
            {
                tint = value;
                defaultTint = value;
            }
        }
        public Color DefaultTint
        {
            get { return defaultTint; }
            set { defaultTint = value; }
        }
        public float Depth
        {
            get { return depth; }
            set { depth = value; }
        }
        /// <summary>
        /// The setter and the SetPosition methods rebuild spriteRect from the truncated position
        /// and the current frame size.
        /// </summary>
        public Vector2 Position
        {
            get { return position; }
            set
            {
                position = value;
                spriteRect = new Rectangle((int)position.X, (int)position.Y, frameRect.Width, frameRect.Height);
            }
        }
        public void SetPosition(float x, float y)
        {
            position.X = x;
            position.Y = y;
            spriteRect = new Rectangle((int)position.X, (int)position.Y, frameRect.Width, frameRect.Height);
        }
        public void SetPositionX(float x)
        {
            position.X = x;
            spriteRect = new Rectangle((int)position.X, (int)position.Y, frameRect.Width, frameRect.Height);
        }
        public void SetPositionY(float y)
        {
            position.Y = y;
            spriteRect = new Rectangle((int)position.X, (int)position.Y, frameRect.Width, frameRect.Height);
        }
        public Vector2 Origin
        {
            get { return origin; }
            set { origin = value; }
        }
        public void SetOrigin(float x, float y)
        {
            origin.X = x;
            origin.Y = y;
        }
        public Vector2 Scale
        {
            get { return scale; }
            set { scale = value; }
        }
        public void SetScale(float x, float y)
        {
            scale.X = x;
            scale.Y = y;
        }
        /// <summary>
        /// The getter wraps by 2π with C#'s %, which keeps the sign: 7 reads as about 0.717 and -1
        /// stays -1. Draw uses the stored, unwrapped value.
        /// </summary>
        public float Rotation
        {
            get { return rotation % MathHelper.TwoPi; }
            set { rotation = value; }
        }
        public int Rows
        {
            get { return rows; }
            set { rows = value; }
        }
        public int Columns
        {
            get { return columns; }
            set { columns = value; }
        }
        public int FrameWidth
        {
            get { return frameWidth; }
            set { frameWidth = value; }
        }
        public int FrameHeight
        {
            get { return frameHeight; }
            set { frameHeight = value; }
        }
        public int FrameNum
        {
            get { return frameNum; }
            set { frameNum = value; }
        }
        public float CurrFrame
        {
            get { return currentFrame; }
            set { currentFrame = value; }
        }
        public float FPS
        {
            get { return fps; }
            set { fps = value; }
        }
        public Rectangle FrameRect
        {
            get { return frameRect; }
            set { frameRect = value; }
        }
        public Rectangle SpriteRect
        {
            get { return spriteRect; }
            set { spriteRect = value; }
        }
        public int FrameStart
        {
            get { return frameStart; }
            set
            {
                if (value >= 0)
                    frameStart = value;
                else
                    frameStart = 0;
            }
        }
        /// <summary>
        /// Values above frameNum are cut to frameNum, so with 8 frames, setting 10 stores 8.
        /// PlayAnimation writes frameStart and frameStop directly, so Animation ranges bypass this
        /// clamp and the FrameStart clamp.
        /// </summary>
        public int FrameStop
        {
            get { return frameStop; }
            set
            {
                if (value <= frameNum)
                    frameStop = value;
                else
                    frameStop = frameNum;
            }
        }
        public Dictionary<string, Animation> Animaitons
        {
            get { return animations; }
        }

        private bool loopBack = true;

        public enum state
        {
            Stopped,
            Animating
        }

        private state spriteState;
        /// <summary>
        /// A loopNumber of -1 means loop forever, a positive value counts the passes through
        /// frameStop still allowed, and 0 halts frame advance even while Animating.
        /// </summary>
        private int loopNumber;

        public state SpriteState
        {
            get { return spriteState; }
            set { spriteState = value; }
        }
        public int LoopNumber
        {
            get { return loopNumber; }
            set { loopNumber = value; }
        }
        public bool LoopBack
        {
            get { return loopBack; }
            set { loopBack = value; }
        }

        /// <summary>
        /// Single-image setup: frameNum and loopNumber stay 0, so Update never advances frames for
        /// a sprite built this way.
        /// </summary>
        public Sprite()
        {
            tint = Color.White;
            defaultTint = tint;
            depth = 0.0f;
            effect = SpriteEffects.None;
            position = Vector2.Zero;
            origin = Vector2.Zero;
            scale = Vector2.One;
            rotation = 0.0f;
            spriteState = state.Stopped;
        }

        /// <summary>
        /// Sheet setup: it plays the whole range 0..frameNum forever (loopNumber -1) and starts
        /// Animating, so Update advances frames without a call to Play.
        /// </summary>
        public Sprite(int rows, int columns, int frameWidth, int frameHeight, int frameNum, float fps)
        {
            this.rows = rows;
            this.columns = columns;
            this.frameWidth = frameWidth;
            this.frameHeight = frameHeight;
            this.frameNum = frameNum;
            this.fps = fps;

            currentFrame = 0;

            spriteState = state.Stopped;

            tint = Color.White;
            defaultTint = tint;
            depth = 0.0f;
            effect = SpriteEffects.None;
            position = Vector2.Zero;
            origin = Vector2.Zero;
            scale = Vector2.One;
            rotation = 0.0f;
            spriteState = state.Animating;
            frameStart = 0;
            frameStop = frameNum;
            loopNumber = -1;
        }

        /// <summary>
        /// Loads the texture and centres origin on the image or on one frame, using integer
        /// division. spriteRect is built from the full texture size before frameRect is narrowed;
        /// the next Update or position change resizes it to one frame.
        /// </summary>
        public void LoadContent(ContentManager contentManager, string assetName)
        {
            texture = contentManager.Load<Texture2D>(assetName);
            frameRect = new Rectangle(0, 0, texture.Width, texture.Height);
            spriteRect = new Rectangle((int)position.X, (int)position.Y, frameRect.Width, frameRect.Height);

            if (frameNum == 0)
            {
                origin = new Vector2(texture.Width / 2, texture.Height / 2);
                width = texture.Width;
                height = texture.Height;
                currentFrame = 1;

                frameRect.X = 0;
                frameRect.Y = 0;
                frameRect.Width = width;
                frameRect.Height = height;
            }
            else
            {
                origin = new Vector2(frameWidth / 2, frameHeight / 2);
                width = frameWidth;
                height = frameHeight;
                // Frame index to grid cell: the column is currentFrame mod columns and the row is
                // currentFrame divided by columns, both truncated. With 4 columns and currentFrame
                // 6.7, 2.7 gives column 2 and 1.675 gives row 1.
                frameRect.X = (int)(currentFrame % columns) * frameWidth;
                frameRect.Y = (int)(currentFrame / columns) * frameHeight;
                frameRect.Width = frameWidth;
                frameRect.Height = frameHeight;
            }
        }

        public void Update(GameTime gameTime)
        {
            // Advances only while Animating with loops left; the source rectangle below is
            // recomputed on every call either way.
            if (spriteState == state.Animating && (loopNumber > 0 || loopNumber == -1))
            {
                // The advance is fractional: at 10 fps and a 1/60 s frame, currentFrame grows by
                // about 0.167, so each sheet frame shows for six updates.
                currentFrame += (float)gameTime.ElapsedGameTime.TotalSeconds * fps;

                // Wrapping subtracts the range length and keeps any overshoot, so with range 2..6,
                // 6.1 becomes 2.1; without loopBack the counter holds at frameStop. Each pass
                // spends one loop unless looping forever, and at 0 advancing stops.
                if (currentFrame >= frameStop)
                {
                    if (loopBack)
                        currentFrame -= frameStop - frameStart;
                    else
                        currentFrame = frameStop;
                    if (loopNumber != -1)
                        loopNumber--;
                }
                // Pulls the counter up into the range when it sits below frameStart, as after
                // PlayAnimation switches to a later range.
                if (currentFrame <= frameStart)
                {
                    currentFrame = frameStart;
                }
            }
            frameRect.X = (int)(currentFrame % columns) * frameWidth;
            frameRect.Y = (int)(currentFrame / columns) * frameHeight;
            frameRect.Width = frameWidth;
            frameRect.Height = frameHeight;

            spriteRect = new Rectangle((int)position.X, (int)position.Y, frameRect.Width, frameRect.Height);
        }

        /// <summary>
        /// Same as Update(GameTime), but first stores pos directly into position, so the spriteRect
        /// built at the end reflects it.
        /// </summary>
        public void Update(GameTime gameTime, Vector2 pos)
        {
            position = pos;
            if (spriteState == state.Animating && (loopNumber > 0 || loopNumber == -1))
            {
                currentFrame += (float)gameTime.ElapsedGameTime.TotalSeconds * fps;

                if (currentFrame >= frameStop)
                {
                    if (loopBack)
                        currentFrame -= frameStop - frameStart;
                    else
                        currentFrame = frameStop;
                    if (loopNumber != -1)
                        loopNumber--;
                }
                if (currentFrame <= frameStart)
                {
                    currentFrame = frameStart;
                }
            }
            frameRect.X = (int)(currentFrame % columns) * frameWidth;
            frameRect.Y = (int)(currentFrame / columns) * frameHeight;
            frameRect.Width = frameWidth;
            frameRect.Height = frameHeight;

            spriteRect = new Rectangle((int)position.X, (int)position.Y, frameRect.Width, frameRect.Height);
        }

        /// <summary>
        /// Draws the current frame with the stored tint, rotation, origin, scale, effect and depth.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {            
            spriteBatch.Draw(texture, position, frameRect, tint, rotation, origin, scale, effect, depth);
        }

        /// <summary>
        /// Overrides the tint for this call only; the stored tint is unchanged.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, Color color)
        {
            spriteBatch.Draw(texture, position, frameRect, color, rotation, origin, scale, effect, depth);
        }

        /// <summary>
        /// The position parameter shadows the field, so this draws at the given point without
        /// moving the sprite.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, Color color, Vector2 position)
        {
            spriteBatch.Draw(texture, position, frameRect, color, rotation, origin, scale, effect, depth);
        }

        /// <summary>
        /// Both rectangle overloads draw the whole texture stretched into the rectangle, ignoring
        /// frameRect, rotation, origin, scale, effect and depth.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, int xPos, int yPos, int width, int height, Color color)
        {
            spriteBatch.Draw(texture, new Rectangle(xPos, yPos, width, height), color);
        }

        public void Draw(SpriteBatch spriteBatch, Rectangle rect, Color color)
        {
            spriteBatch.Draw(texture, rect, color);
        }

        /// <summary>
        /// Because loopNumber is also zeroed, setting SpriteState back to Animating alone does not
        /// resume advancing; Play must restore the count.
        /// </summary>
        public void Stop()
        {
            spriteState = state.Stopped;
            loopNumber = 0;
        }
        /// <summary>
        /// Pass -1 to loop forever or a positive count; 0 sets Animating, yet nothing advances.
        /// currentFrame is not reset, so playback continues from where it stopped.
        /// </summary>
        public void Play(int numOfTimes)
        {
            spriteState = state.Animating;
            loopNumber = numOfTimes;
        }
        /// <summary>
        /// Also replaces loopBack, which a later PlayAnimation overwrites with the clip's own
        /// setting.
        /// </summary>
        public void Play(int numOfTimes, bool loopBack)
        {
            spriteState = state.Animating;
            loopNumber = numOfTimes;
            this.loopBack = loopBack;
        }


        /// <summary>
        /// Dictionary.Add throws ArgumentException when the key already exists.
        /// </summary>
        public void AddAnimation(string animationKey, int frameStart, int frameStop, bool loopBack, Color animationTint)
        {
            animations.Add(animationKey, new Animation(frameStart, frameStop, loopBack, animationTint));
        }

        /// <summary>
        /// Switches range, loopBack and tint without touching currentFrame, loopNumber or
        /// spriteState; the next Update moves the counter, so 9.5 with a new looping range 2..6
        /// wraps to 5.5. The keys none, None and NONE restore the full range, looping and
        /// defaultTint; any other key not added throws KeyNotFoundException.
        /// </summary>
        public void PlayAnimation(string animationKey)
        {
            if(animationKey != "none" && animationKey != "None" && animationKey != "NONE")
            {
                frameStart = animations[animationKey].AnimationStart;
                frameStop = animations[animationKey].AnimationStop;
                loopBack = animations[animationKey].AnimationLoopBack;
                tint = animations[animationKey].AnimationTint;
            }
            else
            {
                frameStart = 0;
                frameStop = frameNum;
                loopBack = true;
                tint = defaultTint;
            }
        }
    }
}
