/*
 * Checks startup: the screen size, the intro's timed handoff to the title, which input on the
 * title opens the main menu, the menu click sound and the credits screen. Each test drives its own
 * GameDriver and waits on screen states with RunUntil.
 */
using System;
using System.Diagnostics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using XNALibrary;
using Xunit;

namespace HangemHigh.Tests
{
    public class StartTests
    {
        [Fact]
        public void IntroPlaysForItsLengthThenTheTitleComesOn()
        {
            // Started before the driver is built, so the elapsed time covers construction and the
            // intro; the title must not leave Hidden before two seconds of wall-clock time.
            Stopwatch clock = Stopwatch.StartNew();
            using (GameDriver driver = new GameDriver())
            {
                Assert.Equal(1280, ScreenManager.ScreenWidth);
                Assert.Equal(720, ScreenManager.ScreenHeight);
                Assert.Equal(Screen.ScreenState.TransitionOn, driver.Screen("Intro").CurrentScreenState);
                driver.RunUntil(() => driver.Screen("Title").CurrentScreenState != Screen.ScreenState.Hidden);
                Assert.True(clock.ElapsedMilliseconds >= 2000);
                driver.RunUntil(() => driver.Screen("Intro").CurrentScreenState == Screen.ScreenState.Hidden);
                driver.RunUntil(() => driver.Screen("Title").CurrentScreenState == Screen.ScreenState.Active);
            }
        }

        [Fact]
        public void AOnTheKeyboardOrAnyControllerBringsTheMainMenu()
        {
            using (GameDriver driver = new GameDriver())
            {
                // The title answers as soon as it is on, though the intro still fades out.
                driver.Screen("Intro").TransitionOffTime = TimeSpan.FromSeconds(3);
                // A three-second fade keeps the intro in TransitionOff long enough that it is
                // still fading once the menu opens and the title is hidden.
                driver.ToMainMenu();
                Assert.Equal(Screen.ScreenState.TransitionOff, driver.Screen("Intro").CurrentScreenState);
                Assert.Equal(Screen.ScreenState.Hidden, driver.Screen("Title").CurrentScreenState);
            }
            // A is pressed on the controller at index 1 and the player index must become
            // PlayerIndex.Two, so the game takes its player from whichever controller answered.
            using (GameDriver driver = new GameDriver(2))
            {
                driver.RunUntil(() => driver.Screen("Title").CurrentScreenState == Screen.ScreenState.Active);
                driver.Press(1, GameDriver.A);
                Assert.Equal(PlayerIndex.Two, driver.ScreenManager.Player.Index);
                driver.RunUntil(() => driver.Screen("MainMenu").CurrentScreenState == Screen.ScreenState.Active);
            }
        }

        [Fact]
        public void AMenuMovePlaysClick()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.ToMainMenu();
                // No click plays on arrival at the menu; the Down move starts one, and the whew
                // sound stays silent.
                Assert.False(driver.ScreenManager.AudioManager.IsSoundPlaying("Click"));
                driver.Press(Keys.Down);
                Assert.True(driver.ScreenManager.AudioManager.IsSoundPlaying("Click"));
                Assert.False(driver.ScreenManager.AudioManager.IsSoundPlaying("Whew"));
            }
        }

        [Fact]
        public void CreditsOpenFromTheMenuAndBReturns()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.ToMainMenu();
                driver.Press(GameDriver.DPadDown);
                driver.Press(GameDriver.A);
                driver.RunUntil(() => driver.Screen("Credits").CurrentScreenState == Screen.ScreenState.Active);
                driver.Press(GameDriver.B);
                driver.RunUntil(() => driver.Screen("MainMenu").CurrentScreenState == Screen.ScreenState.Active);
                Assert.Equal(Screen.ScreenState.Hidden, driver.Screen("Credits").CurrentScreenState);
                // Enter reopens Credits because the menu kept its selection, and Escape leaves
                // Credits as B does.
                driver.Press(Keys.Enter);
                driver.RunUntil(() => driver.Screen("Credits").CurrentScreenState == Screen.ScreenState.Active);
                driver.Press(Keys.Escape);
                driver.RunUntil(() => driver.Screen("MainMenu").CurrentScreenState == Screen.ScreenState.Active);
            }
        }
    }
}
