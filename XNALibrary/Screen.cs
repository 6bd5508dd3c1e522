/*
 * Defines the base screen life cycle and a menu screen. Screen keeps a state and a transition
 * position between 0 and 1. Update moves that position toward 1 while TransitionOn and toward 0
 * while TransitionOff, and switches to Active or Hidden when the end is reached. ScreenManager
 * sets starting states, for example in SwapScreen, and calls Update and Draw. MenuScreen adds a
 * selected index that moves with up and down input and wraps around its entry list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;

namespace XNALibrary
{
    /// <summary>
    /// Base screen driven by ScreenManager, which updates it only when it is neither Hidden nor
    /// CoveredBy, and draws it when it is not Hidden.
    /// </summary>
    public abstract class Screen
    {
        /// <summary>
        /// When true, SwapScreen to this screen leaves the previous screen CoveredBy instead of
        /// fading it out.
        /// </summary>
        private bool isPopup = false;
        public bool IsPopup { 
            get { return isPopup; } 
            protected set { isPopup = value; }
        }
        protected ScreenManager screenManager;
        public ScreenManager ScreenManager { 
            get { return screenManager; } 
            set { screenManager = value; }
        }
        /// <summary>
        /// Starts Hidden, so a newly added screen is neither updated nor drawn until something
        /// changes its state.
        /// </summary>
        protected ScreenState currentScreenState = ScreenState.Hidden;
        public ScreenState CurrentScreenState { 
            get { return currentScreenState; } 
            set { currentScreenState = value; }
        }
        public enum ScreenState
        {
            Active,
            Hidden,
            TransitionOn,
            TransitionOff,
            CoveredBy
        }
        protected float transitionPosition = 0;
        public float TransitionPosition { get { return transitionPosition; } protected set { transitionPosition = value; } }
        protected byte transitionAlpha = 0;
        public byte TransitionAlpha
        {
            // Maps the 0 to 1 position onto 0 to 255; for example, 0.5 gives 127.5, which the cast
            // truncates to 127.
            get { return (byte)(transitionPosition * 255); }
        }
        protected TimeSpan transitionOnTime = TimeSpan.FromSeconds(0.75);
        public TimeSpan TransitionOnTime { get { return transitionOnTime; } set { transitionOnTime = value; } }
        protected TimeSpan transitionOffTime = TimeSpan.FromSeconds(0.75); 
        public TimeSpan TransitionOffTime { get { return transitionOffTime; } set { transitionOffTime = value; } }

        public Screen()
        {

        }

        public virtual void LoadContent()
        {
        }

        public virtual void Initialize()
        {
        }

        public virtual void HandleInput()
        {
        }

        public virtual void Update(GameTime gameTime)
        {
            // Both checks run in order within one call; a finished TransitionOn becomes Active,
            // which the second check then ignores.
            if (currentScreenState == ScreenState.TransitionOn)
            {
                if (!UpdateTransition(gameTime, 1))
                    currentScreenState = ScreenState.Active;
                else
                    currentScreenState = ScreenState.TransitionOn;
            }

            if (currentScreenState == ScreenState.TransitionOff)
            {
                if (!UpdateTransition(gameTime, -1))
                    currentScreenState = ScreenState.Hidden;
                else
                    currentScreenState = ScreenState.TransitionOff;
            }
        }

        /// <summary>
        /// Moves transitionPosition by the elapsed time divided by the on or off duration. For
        /// example, 16 ms of a 750 ms fade-in adds about 0.021, so it takes about 47 frames to
        /// reach 1. Any negative direction counts as off and any other value as on. Returns false
        /// once the end is passed.
        /// </summary>
        private bool UpdateTransition(GameTime gameTime, int direction)
        {
            if(direction < 0)
                direction = -1;
            else
                direction = 1;

            if(direction == 1)
                transitionPosition += (float)(gameTime.ElapsedGameTime.TotalMilliseconds / transitionOnTime.TotalMilliseconds) * direction;
            if(direction == -1)
                transitionPosition += (float)(gameTime.ElapsedGameTime.TotalMilliseconds / transitionOffTime.TotalMilliseconds) * direction;

            if((direction == -1 && transitionPosition <= 0) || (direction == 1 && transitionPosition >= 1))
            {
                // Clamping removes the overshoot of the last step, so the position ends at exactly
                // 0 or 1.
                transitionPosition = MathHelper.Clamp(transitionPosition, 0, 1);
                return false;
            }

            return true;
        }

        public virtual void Draw(SpriteBatch spriteBatch)
        {
        }

        public virtual void Reset()
        {
        }
    }

    public class MenuScreen : Screen
    {
        public List<MenuEntry> menuEntries;
        public int selectedEntry;
        public int selection = 0;

        public MenuScreen()
            : base()
        {
        }

        /// <summary>
        /// Each press moves the selection by one, with up lowering the index. Going below 0 jumps
        /// to the last entry, and going past the end jumps to 0. menuEntries must be set before
        /// this runs.
        /// </summary>
        public virtual void HandleMenuInput()
        {
            if (screenManager.Input.keyPressed(Keys.Up) || screenManager.Input.ButtonPressed(screenManager.Player.Index, Buttons.DPadUp) || screenManager.Input.ThumbStickTimedUp(screenManager.Player.Index, false))
                selectedEntry--;
            if (screenManager.Input.keyPressed(Keys.Down) || screenManager.Input.ButtonPressed(screenManager.Player.Index, Buttons.DPadDown) || screenManager.Input.ThumbStickTimedDown(screenManager.Player.Index, false))
                selectedEntry++;

            if (selectedEntry < 0)
                selectedEntry = menuEntries.Count - 1;
            if (selectedEntry > menuEntries.Count - 1)
                selectedEntry = 0;
        }
    }
}
