/*
 * Polls the keyboard and four gamepads once per Update and keeps both this frame's and the
 * previous frame's snapshot, so callers can tell a fresh press or release from a held input. Every
 * query reads these snapshots rather than the hardware, so results change only after the component
 * loop calls Update. The constructor registers the instance as the IInputManager service for other
 * components to fetch. The timed stick helpers also keep counters that change on each call.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace XNALibrary
{
    public class InputManager : GameComponent , IInputManager
    {
        /// <summary>
        /// Until the first Update, both keyboard fields are default states with no keys down.
        /// </summary>
        private KeyboardState keyboardState;
        private KeyboardState prevKeyboardState;

        /// <summary>
        /// Both arrays are indexed by (int)PlayerIndex, 0 to 3.
        /// </summary>
        private GamePadState[] gamePads;
        private GamePadState[] prevGamePads;

        /// <summary>
        /// Per-direction repeat counters for the ThumbStickTimed methods; starting at 15 makes the
        /// first held call fire at once. Each is a single field shared by every player and both
        /// sticks.
        /// </summary>
        private int thumbStickUpTimer = 15;
        private int thumbStickDownTimer = 15;
        private int thumbStickLeftTimer = 15;
        private int thumbStickRightTimer = 15;

        public KeyboardState KeyboardState
        {
            get { return keyboardState; }
        }

        public KeyboardState PrevKeyboardState
        {
            get { return prevKeyboardState; }
        }

        public GamePadState[] GamePads
        {
            get { return gamePads; }
        }

        public GamePadState[] PrevGamePads
        {
            get { return prevGamePads; }
        }

        public InputManager(Game game) : base(game)
        {
            gamePads = new GamePadState[4];
            prevGamePads = new GamePadState[4];

            // The first Update copies gamePads, still default states at that point, over these
            // readings, so on the first frame the previous snapshot is a default state.
            prevGamePads[0] = GamePad.GetState(PlayerIndex.One);
            prevGamePads[1] = GamePad.GetState(PlayerIndex.Two);
            prevGamePads[2] = GamePad.GetState(PlayerIndex.Three);
            prevGamePads[3] = GamePad.GetState(PlayerIndex.Four);

            // GameServiceContainer.AddService throws if the type is already registered, so only
            // one InputManager can be constructed per Game.
            game.Services.AddService(typeof(IInputManager), this);
        }

        public override void Update(GameTime gameTime)
        {            
            // Current must move into previous before polling; reversing the order would make both
            // snapshots equal and every edge test return false.
            prevKeyboardState = keyboardState;
            keyboardState = Keyboard.GetState();

            prevGamePads[0] = gamePads[0];
            prevGamePads[1] = gamePads[1];
            prevGamePads[2] = gamePads[2];
            prevGamePads[3] = gamePads[3];
            gamePads[0] = GamePad.GetState(PlayerIndex.One);
            gamePads[1] = GamePad.GetState(PlayerIndex.Two);
            gamePads[2] = GamePad.GetState(PlayerIndex.Three);
            gamePads[3] = GamePad.GetState(PlayerIndex.Four);

            base.Update(gameTime);
        }

        /// <summary>
        /// True only on the Update where the button went from up to down; holding it returns false
        /// afterwards.
        /// </summary>
        public bool ButtonPressed(PlayerIndex playerIndex, Buttons button)
        {
            return gamePads[(int)playerIndex].IsButtonDown(button) && prevGamePads[(int)playerIndex].IsButtonUp(button);
        }

        public Vector2 ThumbStickPosition(PlayerIndex playerIndex, bool isRightStick)
        {
            if (isRightStick)
                return gamePads[(int)playerIndex].ThumbSticks.Right;
            else
                return gamePads[(int)playerIndex].ThumbSticks.Left;
        }

        public float ThumbStickPositionX(PlayerIndex playerIndex, bool isRightStick)
        {
            if (isRightStick)
                return gamePads[(int)playerIndex].ThumbSticks.Right.X;
            else
                return gamePads[(int)playerIndex].ThumbSticks.Left.X;
        }

        public float ThumbStickPositionY(PlayerIndex playerIndex, bool isRightStick)
        {
            if (isRightStick)
                return gamePads[(int)playerIndex].ThumbSticks.Right.Y;
            else
                return gamePads[(int)playerIndex].ThumbSticks.Left.Y;
        }

        /// <summary>
        /// The Prev variants read the snapshot from the previous Update and feed the crossing tests
        /// below.
        /// </summary>
        public Vector2 PrevThumbStickPosition(PlayerIndex playerIndex, bool isRightStick)
        {
            if (isRightStick)
                return prevGamePads[(int)playerIndex].ThumbSticks.Right;
            else
                return prevGamePads[(int)playerIndex].ThumbSticks.Left;
        }

        public float PrevThumbStickPositionX(PlayerIndex playerIndex, bool isRightStick)
        {
            if (isRightStick)
                return prevGamePads[(int)playerIndex].ThumbSticks.Right.X;
            else
                return prevGamePads[(int)playerIndex].ThumbSticks.Left.X;
        }

        public float PrevThumbStickPositionY(PlayerIndex playerIndex, bool isRightStick)
        {
            if (isRightStick)
                return prevGamePads[(int)playerIndex].ThumbSticks.Right.Y;
            else
                return prevGamePads[(int)playerIndex].ThumbSticks.Left.Y;
        }

        /// <summary>
        /// Fires once when stick Y crosses up to the threshold. The tolerance's sign is dropped and
        /// it is clamped to 0..1: -0.5 becomes 0.5, so previous Y 0.3 and current 0.6 return true,
        /// and the next Update with both at 0.6 returns false.
        /// </summary>
        public bool ThumbStickUp(PlayerIndex playerIndex, bool isRightStick, float tolerance)
        {
            tolerance = Math.Abs(tolerance);
            tolerance = MathHelper.Clamp(tolerance, 0.0f, 1.0f);

            if (ThumbStickPositionY(playerIndex,isRightStick) >= tolerance && PrevThumbStickPositionY(playerIndex,isRightStick) < tolerance)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Mirror of ThumbStickUp downward: the tolerance is forced negative and clamped to -1..0,
        /// so 0.5 becomes -0.5 and the call is true when Y drops from above -0.5 to -0.5 or below.
        /// </summary>
        public bool ThumbStickDown(PlayerIndex playerIndex, bool isRightStick, float tolerance)
        {
            tolerance = -Math.Abs(tolerance);
            tolerance = MathHelper.Clamp(tolerance, -1.0f, 0.0f);

            if (ThumbStickPositionY(playerIndex, isRightStick) <= tolerance && PrevThumbStickPositionY(playerIndex, isRightStick) > tolerance)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Same crossing test on X toward the negative side; ThumbStickRight below uses the
        /// positive side.
        /// </summary>
        public bool ThumbStickLeft(PlayerIndex playerIndex, bool isRightStick, float tolerance)
        {
            tolerance = -Math.Abs(tolerance);
            tolerance = MathHelper.Clamp(tolerance, -1.0f, 0.0f);

            if (ThumbStickPositionX(playerIndex, isRightStick) <= tolerance && PrevThumbStickPositionX(playerIndex, isRightStick) > tolerance)
            {
                return true;
            }
            else
                return false;
        }

        public bool ThumbStickRight(PlayerIndex playerIndex, bool isRightStick, float tolerance)
        {
            tolerance = Math.Abs(tolerance);
            tolerance = MathHelper.Clamp(tolerance, 0.0f, 1.0f);

            if (ThumbStickPositionX(playerIndex, isRightStick) >= tolerance && PrevThumbStickPositionX(playerIndex, isRightStick) < tolerance)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Auto-repeat while the stick is held past 0.9: the first held call takes the counter from
        /// 15 to 16, fires and resets it to 0, then 16 more held calls are needed to fire again.
        /// Any call below 0.9 resets it to 15, so the next push fires at once. It counts calls, not
        /// time, so the repeat rate follows how often the caller polls.
        /// </summary>
        public bool ThumbStickTimedUp(PlayerIndex playerIndex, bool isRightStick)
        {
            if (ThumbStickPositionY(playerIndex, isRightStick) > 0.9f)
                thumbStickUpTimer++;
            else
                thumbStickUpTimer = 15;

            if (thumbStickUpTimer > 15)
            {
                thumbStickUpTimer = 0;
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Same counting scheme as ThumbStickTimedUp, with Y below -0.9.
        /// </summary>
        public bool ThumbStickTimedDown(PlayerIndex playerIndex, bool isRightStick)
        {
            if (ThumbStickPositionY(playerIndex, isRightStick) < -0.9f)
                thumbStickDownTimer++;
            else
                thumbStickDownTimer = 15;

            if (thumbStickDownTimer > 15)
            {
                thumbStickDownTimer = 0;
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Same counting scheme, with X below -0.9.
        /// </summary>
        public bool ThumbStickTimedLeft(PlayerIndex playerIndex, bool isRightStick)
        {
            if (ThumbStickPositionX(playerIndex, isRightStick) < -0.9f)
                thumbStickLeftTimer++;
            else
                thumbStickLeftTimer = 15;

            if (thumbStickLeftTimer > 15)
            {
                thumbStickLeftTimer = 0;
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Same counting scheme, with X above 0.9.
        /// </summary>
        public bool ThumbStickTimedRight(PlayerIndex playerIndex, bool isRightStick)
        {
            if (ThumbStickPositionX(playerIndex, isRightStick) > 0.9f)
                thumbStickRightTimer++;
            else
                thumbStickRightTimer = 15;

            if (thumbStickRightTimer > 15)
            {
                thumbStickRightTimer = 0;
                return true;
            }
            else
                return false;
        }


        /// <summary>
        /// Per-update change in stick position. X is current minus previous, but Y is previous
        /// minus current, so pushing the stick up gives a negative Y as in SpriteBatch coordinates,
        /// where Y grows downward: previous Y 0.2 and current 0.5 yield -0.3.
        /// </summary>
        public Vector2 ThumbStickSpeed(PlayerIndex playerIndex, bool isRightStick)
        {
            if (isRightStick)
            {
                return new Vector2(gamePads[(int)playerIndex].ThumbSticks.Right.X - prevGamePads[(int)playerIndex].ThumbSticks.Right.X,
                    prevGamePads[(int)playerIndex].ThumbSticks.Right.Y - gamePads[(int)playerIndex].ThumbSticks.Right.Y);
            }
            else
            {
                return new Vector2(gamePads[(int)playerIndex].ThumbSticks.Left.X - prevGamePads[(int)playerIndex].ThumbSticks.Left.X,
                    prevGamePads[(int)playerIndex].ThumbSticks.Left.Y - gamePads[(int)playerIndex].ThumbSticks.Left.Y);
            }
        }

        /// <summary>
        /// X delta alone, with the same sign as ThumbStickSpeed.
        /// </summary>
        public float ThumbStickSpeedX(PlayerIndex playerIndex, bool isRightStick)
        {
            if (isRightStick)
            {
                return gamePads[(int)playerIndex].ThumbSticks.Right.X - prevGamePads[(int)playerIndex].ThumbSticks.Right.X;
            }
            else
            {
                return gamePads[(int)playerIndex].ThumbSticks.Left.X - prevGamePads[(int)playerIndex].ThumbSticks.Left.X;
            }
        }

        /// <summary>
        /// Y delta alone, flipped the same way as ThumbStickSpeed.
        /// </summary>
        public float ThumbStickSpeedY(PlayerIndex playerIndex, bool isRightStick)
        {
            if (isRightStick)
            {
                return prevGamePads[(int)playerIndex].ThumbSticks.Right.Y - gamePads[(int)playerIndex].ThumbSticks.Right.Y;
            }
            else
            {
                return prevGamePads[(int)playerIndex].ThumbSticks.Left.Y - gamePads[(int)playerIndex].ThumbSticks.Left.Y;
            }
        }

        /// <summary>
        /// Returns how far the chosen trigger is pulled in this frame's snapshot, from 0 when
        /// released to 1 when fully pulled.
        /// </summary>
        public float TriggerPosition(PlayerIndex playerIndex, bool isRightTrigger)
        {
            if (isRightTrigger)
                return gamePads[(int)playerIndex].Triggers.Right;
            else if (!isRightTrigger)
                return gamePads[(int)playerIndex].Triggers.Left;
            else
                return 1.0f;
        }

        /// <summary>
        /// Reads only this frame, so it stays true for as long as the key is down.
        /// </summary>
        public bool isKeyDown(Keys key)
        {
            return keyboardState.IsKeyDown(key);
        }

        /// <summary>
        /// True from the second consecutive Update that the key is down, and false on the first
        /// frame of a press.
        /// </summary>
        public bool isHoldingKey(Keys key)
        {
            return keyboardState.IsKeyDown(key) && prevKeyboardState.IsKeyDown(key);
        }

        /// <summary>
        /// True only on the first Update that a key is down, the keyboard counterpart of
        /// ButtonPressed.
        /// </summary>
        public bool keyPressed(Keys key)
        {
            return keyboardState.IsKeyDown(key) && prevKeyboardState.IsKeyUp(key);
        }

        /// <summary>
        /// True only on the first Update after the key comes up.
        /// </summary>
        public bool keyReleased(Keys key)
        {
            return keyboardState.IsKeyUp(key) && prevKeyboardState.IsKeyDown(key);
        }
    }
}
