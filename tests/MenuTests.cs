/*
 * Drives whole games through GameDriver to check menu navigation, the exit prompt and how phrases
 * are drawn from the word lists. Each test builds its own driver inside using, so each game is
 * disposed before the next begins. Guide.IsTrialMode is static, so tests that change it set it
 * back to true in finally blocks, even when an assertion throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using XNALibrary;
using Xunit;

namespace HangemHigh.Tests
{
    public class MenuTests
    {
        /// <summary>
        /// Reads WordList{number}.txt beside the test binaries, one phrase per line, so drawn
        /// phrases can be checked against the raw file.
        /// </summary>
        static string[] WordList(int number)
        {
            return File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "WordList" + number + ".txt"));
        }

        [Fact]
        public void HardStartsARoundFromTheHardList()
        {
            try
            {
                // On difficulty 2 the expected list depends on trial mode: list 5 in trial, list 2
                // in the full game.
                foreach (bool trial in new bool[] { true, false })
                {
                    Guide.IsTrialMode = trial;
                    using (GameDriver driver = new GameDriver())
                    {
                        MainGameScreen round = driver.StartRound(2);
                        Assert.Equal(2, driver.ScreenManager.Player.Difficulty);
                        Assert.Contains(round.drawnWord, WordList(trial ? 5 : 2));
                    }
                }
            }
            finally
            {
                Guide.IsTrialMode = true;
            }
        }

        [Fact]
        public void BLeavesDifficultyAndOptions()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.ToMainMenu();
                driver.Press(GameDriver.A);
                driver.RunUntil(() => driver.Screen("Difficulty").CurrentScreenState == Screen.ScreenState.Active);
                driver.Press(GameDriver.B);
                driver.RunUntil(() => driver.Screen("MainMenu").CurrentScreenState == Screen.ScreenState.Active);
                // Two steps down from the first item land on Options; one step reaches Credits, as
                // the credits test shows.
                driver.Press(GameDriver.DPadDown);
                driver.Press(GameDriver.DPadDown);
                driver.Press(GameDriver.A);
                driver.RunUntil(() => driver.Screen("Options").CurrentScreenState == Screen.ScreenState.Active);
                driver.Press(GameDriver.B);
                driver.RunUntil(() => driver.Screen("MainMenu").CurrentScreenState == Screen.ScreenState.Active);
                // Enter alone reopens Options, so the menu keeps its selection after a screen
                // returns, and Enter on Options leads back to the main menu as B does.
                driver.Press(Keys.Enter);
                driver.RunUntil(() => driver.Screen("Options").CurrentScreenState == Screen.ScreenState.Active);
                driver.Press(Keys.Enter);
                driver.RunUntil(() => driver.Screen("MainMenu").CurrentScreenState == Screen.ScreenState.Active);
            }
        }

        [Fact]
        public void ExitAsksFirstAndTheKeyboardCanAnswer()
        {
            using (GameDriver driver = new GameDriver())
            {
                bool exited = false;
                driver.Game.Exiting += delegate { exited = true; };
                MainMenuScreen menu = (MainMenuScreen)driver.Screen("MainMenu");
                driver.ToMainMenu();
                // Up from the starting selection reaches the exit item; Enter there only raises
                // the prompt, and exiting waits for a second Enter on that prompt.
                driver.Press(Keys.Up);
                driver.Press(Keys.Enter);
                Assert.True(menu.confirmScreen);
                driver.Press(Keys.Escape);
                Assert.False(menu.confirmScreen);
                driver.Press(Keys.Enter);
                Assert.False(exited);
                driver.Press(Keys.Enter);
                Assert.True(exited);
            }
        }

        [Fact]
        public void FullGameRoundsRepeatNoPhraseUntilTheListIsUsedUp()
        {
            Guide.IsTrialMode = false;
            try
            {
                using (GameDriver driver = new GameDriver())
                {
                    WordReader reader = new WordReader(driver.ScreenManager);
                    // formatWord drops the text up to the colon, spaces, punctuation and the [l]
                    // marker, leaving only the letters to guess.
                    Assert.Equal("THEGOODTHEBADANDTHEUGLY", reader.formatWord("MOVIE: THE GOOD, THE BAD [l]AND THE UGLY"));
                    Assert.Equal("HEADEMOFF", reader.formatWord("PHRASE: HEAD 'EM OFF"));
                    // Two draws from the starting list come first, so the switch below happens
                    // partway through a pass.
                    reader.LoadLine();
                    reader.LoadLine();
                    // A switch of list draws from the new list at once, each phrase once a pass.
                    driver.ScreenManager.Player.Difficulty = 1;
                    reader.OpenFile();
                    List<string> drawn = new List<string>();
                    for (int i = 0; i < WordList(1).Length; i++)
                        drawn.Add(reader.LoadLine());
                    // Sorting both sides makes this a multiset comparison: as many draws as the
                    // file has lines must return every line exactly once, in any order.
                    Assert.Equal(WordList(1).OrderBy(line => line), drawn.OrderBy(line => line));
                }
            }
            finally
            {
                Guide.IsTrialMode = true;
            }
        }
    }
}
