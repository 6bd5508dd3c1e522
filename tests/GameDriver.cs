using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using XNALibrary;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HangemHigh.Tests
{
    /// <summary>
    /// Runs the real Game one frame at a time, pumping SDL's events first as the game's own loop
    /// does, and presses keys and virtual controller buttons through SDL as a player would.
    /// </summary>
    public class GameDriver : IDisposable
    {
        delegate int AttachVirtual(int type, int axes, int buttons, int hats);
        delegate IntPtr OpenJoystick(int index);
        delegate int SetVirtualButton(IntPtr joystick, int button, byte value);
        delegate int SetVirtualAxis(IntPtr joystick, int axis, short value);
        delegate int PushEvent(byte[] sdlEvent);

        static IntPtr sdl = (IntPtr)typeof(Microsoft.Xna.Framework.Game).Assembly.GetType("Sdl").GetField("NativeLibrary").GetValue(null);
        static AttachVirtual attachVirtual = Function<AttachVirtual>("SDL_JoystickAttachVirtual");
        static OpenJoystick openJoystick = Function<OpenJoystick>("SDL_JoystickOpen");
        static SetVirtualButton setVirtualButton = Function<SetVirtualButton>("SDL_JoystickSetVirtualButton");
        static SetVirtualAxis setVirtualAxis = Function<SetVirtualAxis>("SDL_JoystickSetVirtualAxis");
        static PushEvent pushEvent = Function<PushEvent>("SDL_PushEvent");

        // SDL's controller button numbers.
        public const int A = 0, B = 1, Y = 3, DPadDown = 12, DPadRight = 14;

        Game game;
        object platform;
        MethodInfo pumpEvents;
        List<IntPtr> pads = new List<IntPtr>();

        public Game Game { get { return game; } }
        public ScreenManager ScreenManager { get { return game.Components.OfType<ScreenManager>().First(); } }

        static T Function<T>(string name)
        {
            return Marshal.GetDelegateForFunctionPointer<T>(NativeLibrary.GetExport(sdl, name));
        }

        public GameDriver() : this(1)
        {
        }

        public GameDriver(int controllers)
        {
            game = new Game();
            platform = typeof(Microsoft.Xna.Framework.Game).GetField("Platform", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);
            pumpEvents = platform.GetType().GetMethod("SdlRunLoop", BindingFlags.NonPublic | BindingFlags.Instance);
            for (int i = 0; i < controllers; i++)
            {
                // Type 1 is a game controller: SDL maps its buttons and axes in its own order.
                pads.Add(openJoystick(attachVirtual(1, 6, 15, 0)));
            }
            Frame();
        }

        public Screen Screen(string name)
        {
            FieldInfo screens = typeof(ScreenManager).GetField("screens", BindingFlags.NonPublic | BindingFlags.Instance);
            return ((Dictionary<string, Screen>)screens.GetValue(ScreenManager))[name];
        }

        public void Frame()
        {
            Pump();
            game.RunOneFrame();
        }

        /// <summary>
        /// Hands SDL's events to the game, so the keyboard and controllers show what was pressed.
        /// </summary>
        public void Pump()
        {
            pumpEvents.Invoke(platform, null);
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                Frame();
        }

        /// <summary>
        /// Runs frames until the condition holds; fails after about ten seconds of game time.
        /// </summary>
        public void RunUntil(Func<bool> condition)
        {
            for (int i = 0; i < 600 && !condition(); i++)
                Frame();
            Assert.True(condition());
        }

        /// <summary>
        /// Plays through the intro and the title to the main menu.
        /// </summary>
        public void ToMainMenu()
        {
            RunUntil(() => Screen("Title").CurrentScreenState == XNALibrary.Screen.ScreenState.Active);
            Press(Keys.A);
            RunUntil(() => Screen("MainMenu").CurrentScreenState == XNALibrary.Screen.ScreenState.Active);
        }

        /// <summary>
        /// Goes from the main menu through New Game and the difficulty menu to a round.
        /// </summary>
        public MainGameScreen StartRound(int difficulty)
        {
            ToMainMenu();
            Press(Keys.Enter);
            RunUntil(() => Screen("Difficulty").CurrentScreenState == XNALibrary.Screen.ScreenState.Active);
            for (int i = 0; i < difficulty; i++)
                Press(Keys.Down);
            Press(Keys.Enter);
            RunUntil(() => Screen("MainGame").CurrentScreenState == XNALibrary.Screen.ScreenState.Active);
            return (MainGameScreen)Screen("MainGame");
        }

        public void Guess(MainGameScreen round, char letter)
        {
            round.selectedKey = letter - 'A';
            Press(Keys.A);
        }

        public void Press(Keys key)
        {
            Hold(key, true);
            Frame();
            Hold(key, false);
            Frame();
        }

        public void Press(int button)
        {
            Press(0, button);
        }

        public void Press(int pad, int button)
        {
            Hold(pad, button, true);
            Frame();
            Hold(pad, button, false);
            Frame();
        }

        public void Hold(int pad, int button, bool down)
        {
            setVirtualButton(pads[pad], button, (byte)(down ? 1 : 0));
        }

        /// <summary>
        /// Sets a stick or trigger axis, in SDL's order: left X, left Y (down positive), right X,
        /// right Y, left trigger, right trigger.
        /// </summary>
        public void Axis(int pad, int axis, short value)
        {
            setVirtualAxis(pads[pad], axis, value);
        }

        public void Hold(Keys key, bool down)
        {
            // An SDL_KeyboardEvent: its type (key down or up), then the key code at byte 20.
            byte[] sdlEvent = new byte[56];
            BitConverter.GetBytes(down ? 0x300 : 0x301).CopyTo(sdlEvent, 0);
            BitConverter.GetBytes(KeyCode(key)).CopyTo(sdlEvent, 20);
            pushEvent(sdlEvent);
        }

        static int KeyCode(Keys key)
        {
            switch (key)
            {
                case Keys.Enter: return 13;
                case Keys.Escape: return 27;
                case Keys.Right: return 0x4000004F;
                case Keys.Left: return 0x40000050;
                case Keys.Down: return 0x40000051;
                case Keys.Up: return 0x40000052;
                default: return char.ToLower((char)key);
            }
        }

        public void Dispose()
        {
            game.Dispose();
            // MonoGame closes OpenAL with the game but leaves it marked open; mark it closed, so
            // the next game in this process opens it again.
            typeof(SoundEffect).GetField("_systemState", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
        }
    }
}
