/*
 * Tests for XNALibrary: sprite-sheet playback, input edge detection, screen fading and the screen
 * manager, menu wrap-around, centred text, the camera transform and zoom, and per-pixel collision.
 * Tests that need a graphics device or real input open a GameDriver and dispose it, which resets
 * the audio system for the next test. The other tests build objects directly. Step gives a
 * GameTime whose elapsed time is the given seconds and whose total time is zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using XNALibrary;
using Xunit;

namespace HangemHigh.Tests
{
    public class LibraryTests
    {
        /// <summary>
        /// Counts how many times the manager calls Update and Draw on it. Update still calls the
        /// base, so fades keep advancing. Draw does not call the base.
        /// </summary>
        class CountingScreen : Screen
        {
            public int updates;
            public int draws;
            public override void Update(GameTime gameTime)
            {
                updates++;
                base.Update(gameTime);
            }
            public override void Draw(SpriteBatch spriteBatch)
            {
                draws++;
            }
        }

        /// <summary>
        /// The same counter marked as a popup, used to check what happens to the screen it covers.
        /// </summary>
        class PopupScreen : CountingScreen
        {
            public PopupScreen()
            {
                IsPopup = true;
            }
        }

        static GameTime Step(double seconds)
        {
            return new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(seconds));
        }

        [Fact]
        public void SpriteSheetsAdvanceWrapHoldStopAndSwitchAnimations()
        {
            // Each half-second update moves three frames here. The third update runs past the last
            // frame and wraps back to frame 1.
            Sprite sprite = new Sprite(3, 4, 10, 20, 11, 6.0f);
            sprite.Update(Step(0.5));
            Assert.Equal(3f, sprite.CurrFrame);
            sprite.Update(Step(0.5));
            Assert.Equal(new Rectangle(20, 20, 10, 20), sprite.FrameRect);
            sprite.Update(Step(1.0));
            Assert.Equal(1f, sprite.CurrFrame);

            // With a count of 2, two seconds end on the last frame with LoopNumber 1, and the next
            // update drops it to 0. After that the sprite no longer advances: a frame set by hand
            // stays where it was put.
            sprite.Play(2, false);
            sprite.Update(Step(2.0));
            Assert.Equal(11f, sprite.CurrFrame);
            Assert.Equal(1, sprite.LoopNumber);
            sprite.Update(Step(0.5));
            Assert.Equal(0, sprite.LoopNumber);
            sprite.CurrFrame = 5;
            sprite.Update(Step(0.5));
            Assert.Equal(5f, sprite.CurrFrame);

            // Stop halts playback even right after a looping Play.
            sprite.Play(-1, true);
            sprite.Stop();
            sprite.Update(Step(0.5));
            Assert.Equal(5f, sprite.CurrFrame);

            // A named animation sets the frame range, the looping flag and the tint. Asking for
            // "none" restores frames 0 to 11, looping and White, and it gives White on a new
            // sprite too.
            sprite.AddAnimation("shoot", 8, 10, false, Color.Red);
            sprite.PlayAnimation("shoot");
            sprite.Play(-1);
            sprite.Update(Step(0.1));
            Assert.Equal(8f, sprite.CurrFrame);
            Assert.Equal(Color.Red, sprite.Tint);
            Assert.False(sprite.LoopBack);
            sprite.PlayAnimation("none");
            Assert.Equal(0, sprite.FrameStart);
            Assert.Equal(11, sprite.FrameStop);
            Assert.True(sprite.LoopBack);
            Assert.Equal(Color.White, sprite.Tint);
            sprite = new Sprite();
            sprite.PlayAnimation("none");
            Assert.Equal(Color.White, sprite.Tint);
        }

        [Fact]
        public void InputManagerComparesThisUpdateWithTheLast()
        {
            // The update delegate pumps SDL's events and then updates only the input manager,
            // without running a game frame. A key counts as pressed only on the first update it is
            // down, as held from the next update on, and as released on the update it comes up.
            using (GameDriver driver = new GameDriver())
            {
                InputManager input = driver.ScreenManager.Input;
                Action update = delegate { driver.Pump(); input.Update(Step(0)); };
                driver.Hold(Keys.A, true);
                update();
                Assert.True(input.keyPressed(Keys.A) && !input.isHoldingKey(Keys.A));
                update();
                Assert.True(!input.keyPressed(Keys.A) && input.isHoldingKey(Keys.A));
                driver.Hold(Keys.A, false);
                update();
                Assert.True(input.keyReleased(Keys.A) && !input.isHoldingKey(Keys.A));

                // A controller button follows the same rule: pressed on the first update only.
                driver.Hold(0, GameDriver.A, true);
                update();
                Assert.True(input.ButtonPressed(PlayerIndex.One, Buttons.A));
                update();
                Assert.False(input.ButtonPressed(PlayerIndex.One, Buttons.A));

                // Left stick up (SDL's Y grows downward), right stick left and down, right trigger in.
                driver.Axis(0, 1, -32768);
                driver.Axis(0, 2, -32768);
                driver.Axis(0, 3, 32767);
                driver.Axis(0, 5, 32767);
                update();
                // The right stick is tested against a negative threshold for left.
                // ThumbStickSpeedY follows screen direction: the left stick pushed up gives -1,
                // and the right stick pushed down gives +1.
                Assert.True(input.ThumbStickUp(PlayerIndex.One, false, 0.5f) && !input.ThumbStickDown(PlayerIndex.One, false, 0.5f));
                Assert.True(input.ThumbStickLeft(PlayerIndex.One, true, -0.5f) && !input.ThumbStickRight(PlayerIndex.One, true, 0.5f));
                Assert.Equal(-1f, input.ThumbStickSpeedY(PlayerIndex.One, false), 3);
                Assert.Equal(1f, input.ThumbStickSpeedY(PlayerIndex.One, true), 3);
                Assert.Equal(input.ThumbStickSpeed(PlayerIndex.One, false).Y, input.ThumbStickSpeedY(PlayerIndex.One, false));
                Assert.Equal(input.ThumbStickSpeed(PlayerIndex.One, true).Y, input.ThumbStickSpeedY(PlayerIndex.One, true));
                Assert.Equal(1f, input.TriggerPosition(PlayerIndex.One, true), 3);
                // The left trigger was never moved, so it reads exactly 0.
                Assert.Equal(0f, input.TriggerPosition(PlayerIndex.One, false));

                // With the stick still held, ThumbStickUp stays false, so it fires only once. The
                // timed check fires on loop updates 1, 17 and 33, once every 16 updates. Since
                // each update here passes zero elapsed time, the repeat counts updates rather than
                // time.
                List<int> fired = new List<int>();
                for (int i = 1; i <= 33; i++)
                {
                    update();
                    Assert.False(input.ThumbStickUp(PlayerIndex.One, false, 0.5f));
                    if (input.ThumbStickTimedUp(PlayerIndex.One, false))
                        fired.Add(i);
                }
                Assert.Equal(new int[] { 1, 17, 33 }, fired);
            }
        }

        [Fact]
        public void ScreensFadeAndOnlyShowingScreensRun()
        {
            using (GameDriver driver = new GameDriver())
            {
                // A separate manager built from the driver's parts. It is not a game component, so
                // only this test's own Update and Draw calls run it.
                ScreenManager manager = new ScreenManager(driver.Game, driver.ScreenManager.Input, driver.ScreenManager.AudioManager, driver.ScreenManager.Content, driver.ScreenManager.Graphics);
                CountingScreen first = new CountingScreen();
                CountingScreen second = new CountingScreen();
                manager.AddScreen("First", first);
                manager.AddScreen("Second", second);
                first.CurrentScreenState = Screen.ScreenState.TransitionOn;
                // Half of a 0.75-second fade: 0.375 / 0.75 × 255 = 127.5, shown as 127. The second
                // update completes the fade to Active. The Hidden screen meanwhile gets no
                // updates.
                manager.Update(Step(0.375));
                Assert.Equal(127, first.TransitionAlpha);
                manager.Update(Step(0.375));
                Assert.Equal(Screen.ScreenState.Active, first.CurrentScreenState);
                Assert.Equal(0, second.updates);

                // A swap fades the old screen off and the new one on over the same time, so
                // halfway both stand at 127.
                manager.SwapScreen("First", "Second");
                manager.Update(Step(0.375));
                manager.Draw(Step(0));
                Assert.Equal(Screen.ScreenState.TransitionOff, first.CurrentScreenState);
                Assert.Equal(127, first.TransitionAlpha);
                Assert.Equal(127, second.TransitionAlpha);
                manager.Update(Step(0.375));
                Assert.Equal(Screen.ScreenState.Hidden, first.CurrentScreenState);
                Assert.Equal(Screen.ScreenState.Active, second.CurrentScreenState);
                Assert.Equal(255, second.TransitionAlpha);

                // A popup leaves the screen beneath it drawn, but not updated.
                PopupScreen popup = new PopupScreen();
                manager.AddScreen("Popup", popup);
                manager.SwapScreen("Second", "Popup");
                manager.Update(Step(0.375));
                manager.Draw(Step(0));
                Assert.Equal(Screen.ScreenState.CoveredBy, second.CurrentScreenState);
                // First was updated on the two fade-in and two fade-out steps, 4 in all. Second
                // got its 2 fade-in updates, and none once it was covered by the popup. It was
                // still drawn beneath the popup, giving 2 draws against first's single draw while
                // fading off.
                Assert.Equal(4, first.updates);
                Assert.Equal(2, second.updates);
                Assert.Equal(1, first.draws);
                Assert.Equal(2, second.draws);
                Assert.Equal(1, popup.draws);

                CountingScreen third = new CountingScreen();
                // Replacing keeps the key and its place in the Screens order. From then on only
                // the new instance is updated.
                manager.ReplaceScreen("Second", "Second", third);
                third.CurrentScreenState = Screen.ScreenState.Active;
                manager.Update(Step(0.375));
                Assert.Equal(new string[] { "First", "Second", "Popup" }, manager.Screens);
                Assert.Equal(1, third.updates);
                Assert.Equal(2, second.updates);

                // A bare MenuScreen with three entries. Up from entry 0 wraps to 2, and Down from
                // 2 wraps back to 0. Each key is released with an input update in between, so it
                // counts as one press.
                MenuScreen menu = new MenuScreen();
                menu.ScreenManager = driver.ScreenManager;
                menu.menuEntries = new List<MenuEntry> { new MenuEntry(0, "One"), new MenuEntry(1, "Two"), new MenuEntry(2, "Three") };
                foreach (Keys key in new Keys[] { Keys.Up, Keys.Down })
                {
                    driver.Hold(key, true);
                    driver.Pump();
                    driver.ScreenManager.Input.Update(Step(0));
                    menu.HandleMenuInput();
                    driver.Hold(key, false);
                    driver.Pump();
                    driver.ScreenManager.Input.Update(Step(0));
                    Assert.Equal(key == Keys.Up ? 2 : 0, menu.selectedEntry);
                }
            }
        }

        [Fact]
        public void TextIsCentredOnItsPosition()
        {
            using (GameDriver driver = new GameDriver())
            {
                GraphicsDevice device = driver.Game.GraphicsDevice;
                // The text is drawn into a 400×200 target at its middle, (200,100). The centre of
                // the box around every non-transparent pixel must lie within a few pixels of that
                // point.
                RenderTarget2D target = new RenderTarget2D(device, 400, 200);
                device.SetRenderTarget(target);
                device.Clear(Color.Transparent);
                driver.ScreenManager.SpriteBatch.Begin();
                driver.ScreenManager.GameText.Draw("HOWDY", new Vector2(200, 100), Color.White);
                driver.ScreenManager.SpriteBatch.End();
                device.SetRenderTarget(null);
                Color[] pixels = new Color[400 * 200];
                target.GetData(pixels);
                // Pixel index i lies at column i % 400 and row i / 400.
                int[] drawn = Enumerable.Range(0, pixels.Length).Where(i => pixels[i].A > 0).ToArray();
                Assert.InRange((drawn.Min(i => i % 400) + drawn.Max(i => i % 400)) / 2, 197, 203);
                Assert.InRange((drawn.Min(i => i / 400) + drawn.Max(i => i / 400)) / 2, 90, 110);
                // The text's origin is half its measured size, which is what centres it on the
                // position.
                Assert.Equal(driver.ScreenManager.GameText.Measure("HOWDY") / 2, driver.ScreenManager.GameText.Origin);
            }
        }

        [Fact]
        public void CameraShowsItsPositionAtTheScreenCentreAndZoomsByTheShareOfTime()
        {
            // Zoom 2, position (10,20) and a quarter turn. The point (110,20) is 100 to the right
            // of the position; doubled it is 200, and turned a quarter it lands 200 below the
            // screen centre.
            Camera2D camera = new Camera2D(2, new Vector2(10, 20), MathHelper.PiOver2);
            Vector2 mapped = Vector2.Transform(new Vector2(110, 20), camera.getTransform());
            Assert.Equal(ScreenManager.ScreenCenter.X, mapped.X, 3);
            Assert.Equal(ScreenManager.ScreenCenter.Y + 200, mapped.Y, 3);

            // A new target is taken at once; once the time has run the camera stays on it.
            camera = new Camera2D(1, Vector2.Zero, 0);
            // The camera moves linearly from where it stood when the target was set, by the
            // elapsed share of the time. A quarter of the way from (0,0) to the centre (200,200)
            // gives (50,50). After the new target, a quarter from (50,50) toward (5,5) gives 50 −
            // 45 × 0.25 = 38.75. Once the full second has run, it stays exactly on (5,5).
            camera.Zoom(new Rectangle(100, 100, 200, 200), Step(0.25), TimeSpan.FromSeconds(1));
            Assert.Equal(new Vector2(50, 50), camera.Position);
            camera.Zoom(new Rectangle(0, 0, 10, 10), Step(0.25), TimeSpan.FromSeconds(1));
            Assert.Equal(new Vector2(38.75f, 38.75f), camera.Position);
            for (int i = 0; i < 4; i++)
                camera.Zoom(new Rectangle(0, 0, 10, 10), Step(0.25), TimeSpan.FromSeconds(1));
            Assert.Equal(new Vector2(5, 5), camera.Position);
        }

        [Fact]
        public void PerPixelCollisionNeedsOpaquePixelsOfBothToOverlap()
        {
            using (GameDriver driver = new GameDriver())
            {
                // Columns 0 and 1 opaque, 2 and 3 transparent.
                Texture2D half = new Texture2D(driver.Game.GraphicsDevice, 4, 4);
                // Pixel i lies in column i % 4, so columns 0 and 1 are opaque.
                half.SetData(Enumerable.Range(0, 16).Select(i => i % 4 < 2 ? Color.White : Color.Transparent).ToArray());
                Sprite[] sprites = new Sprite[] { new Sprite(), new Sprite() };
                foreach (Sprite sprite in sprites)
                {
                    sprite.texture = half;
                    sprite.FrameRect = new Rectangle(0, 0, 4, 4);
                }
                sprites[1].Position = new Vector2(1, 0);
                // Shifted by 1, the second sprite's opaque column 0 lies over the first's opaque
                // column 1. Shifted by 2, its opaque columns meet only transparent ones. At 10 the
                // frames do not overlap at all.
                Assert.True(Collision.PerPixelCollision(sprites[0], sprites[1]));
                sprites[1].Position = new Vector2(2, 0);
                Assert.False(Collision.PerPixelCollision(sprites[0], sprites[1]));
                sprites[1].Position = new Vector2(10, 0);
                Assert.False(Collision.PerPixelCollision(sprites[0], sprites[1]));
            }
        }
    }
}
