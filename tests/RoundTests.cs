/*
 * Plays single rounds through GameDriver, guessing with driver.Guess and reading the round's
 * fields to check reveals, gallows frames, keypad state, win and loss sequences, the quit prompt
 * and keypad movement. Game.won and Game.total are static counters shared across games, so tests
 * read them first and compare deltas. StartRound's argument sets the difficulty, used here as 0, 1
 * and 2.
 */
using System.Linq;
using Microsoft.Xna.Framework.Input;
using XNALibrary;
using Xunit;

namespace HangemHigh.Tests
{
    public class RoundTests
    {
        /// <summary>
        /// Returns the first count letters from A to Z absent from completeWord, alphabetically;
        /// for HEADEMOFF, Misses(round, 2) gives B and C. Take yields fewer than count if the
        /// phrase uses more than 26 minus count distinct letters.
        /// </summary>
        static char[] Misses(MainGameScreen round, int count)
        {
            return Enumerable.Range('A', 26).Select(letter => (char)letter).Where(letter => round.completeWord.IndexOf(letter) < 0).Take(count).ToArray();
        }

        [Fact]
        public void AHitRevealsEveryCopyAndAMissAdvancesTheGallows()
        {
            using (GameDriver driver = new GameDriver())
            {
                MainGameScreen round = driver.StartRound(0);
                // Picks a most frequent letter so the reveal check covers repeats; OrderBy is
                // stable, so ties go to the last in phrase order, e.g. HEADEMOFF yields F, not E.
                char letter = round.completeWord.Where(char.IsLetter).OrderBy(c => round.completeWord.Count(d => d == c)).Last();
                driver.Guess(round, letter);
                for (int i = 0; i < round.completeWord.Length; i++)
                    Assert.Equal(round.completeWord[i] == letter, round.guessedWord[i] == letter);
                // A hit leaves the gallows at frame 0; the first miss moves it to 1.
                Assert.Equal(0, round.hangMan.CurrFrame);
                driver.Guess(round, Misses(round, 1)[0]);
                Assert.Equal(1, round.hangMan.CurrFrame);
            }
        }

        [Fact]
        public void AGuessedKeyTurnsDeadAndCannotBeGuessedAgain()
        {
            using (GameDriver driver = new GameDriver())
            {
                MainGameScreen round = driver.StartRound(0);
                char miss = Misses(round, 1)[0];
                driver.Guess(round, miss);
                // Keys are indexed by offset from 'A', so the keypad is expected in alphabetical
                // order.
                Assert.Equal(TypeKey.states.dead, round.keyPad.keys[miss - 'A'].CurrentState);
                // A second guess on a dead key is ignored, so the gallows stays at the frame from
                // the first miss.
                driver.Guess(round, miss);
                Assert.Equal(1, round.hangMan.CurrFrame);
            }
        }

        [Fact]
        public void SolvingThePhraseWinsAndCountsTheScoreOnce()
        {
            using (GameDriver driver = new GameDriver())
            {
                MainGameScreen round = driver.StartRound(1);
                int won = Game.won;
                int total = Game.total;
                // Taken before solving, to check later that the keypad slid down more than 100
                // pixels.
                float keyPadTop = round.keyPad.keyPadBoard.Position.Y;
                foreach (char letter in round.completeWord.Where(char.IsLetter).Distinct())
                    driver.Guess(round, letter);
                Assert.True(round.winScenerio);
                // After a win the round steps through the bullet sound, the whew sound and the
                // press-Y prompt in that order; by then the win mark is drawn.
                driver.RunUntil(() => round.showBullet);
                Assert.True(driver.ScreenManager.AudioManager.IsSoundPlaying("Bullet"));
                driver.RunUntil(() => round.playWhew);
                Assert.True(driver.ScreenManager.AudioManager.IsSoundPlaying("Whew"));
                driver.RunUntil(() => round.drawPressY);
                Assert.True(round.drawWinMark);
                Assert.True(round.keyPad.keys[0].Position.Y > keyPadTop + 100);
                // Each counter rises by exactly one although many frames ran after the win, so the
                // result is not counted again per frame.
                Assert.Equal(won + 1, Game.won);
                Assert.Equal(total + 1, Game.total);
            }
        }

        [Fact]
        public void SixMissesLoseOnHardOnlyAndYStartsTheNextRound()
        {
            using (GameDriver driver = new GameDriver())
            {
                MainGameScreen round = driver.StartRound(0);
                foreach (char letter in Misses(round, 6))
                    driver.Guess(round, letter);
                // Two extra frames give a delayed loss time to show; on difficulty 0 six misses
                // still don't lose.
                driver.Frames(2);
                Assert.False(round.loseScenerio);
            }
            using (GameDriver driver = new GameDriver())
            {
                MainGameScreen round = driver.StartRound(2);
                int won = Game.won;
                int total = Game.total;
                foreach (char letter in Misses(round, 6))
                    driver.Guess(round, letter);
                Assert.True(round.loseScenerio);
                driver.RunUntil(() => round.drawPressY);
                Assert.True(round.drawLoseMark);
                // A loss counts toward total only, and starting the next round with Y adds nothing
                // more.
                Assert.Equal(total + 1, Game.total);
                Assert.Equal(won, Game.won);
                driver.Press(GameDriver.Y);
                // Y replaces the round with a new MainGameScreen instance rather than resetting
                // the old one.
                MainGameScreen next = (MainGameScreen)driver.Screen("MainGame");
                Assert.NotSame(round, next);
                driver.RunUntil(() => next.CurrentScreenState == Screen.ScreenState.Active);
                Assert.False(next.loseScenerio);
                Assert.Equal(total + 1, Game.total);
            }
        }

        [Fact]
        public void TheQuitPromptAReturnsToTheMenuAndBClosesIt()
        {
            using (GameDriver driver = new GameDriver())
            {
                MainGameScreen round = driver.StartRound(0);
                // B and Escape each open the prompt and close it when pressed again; A on the open
                // prompt hides the round and returns to the main menu.
                driver.Press(GameDriver.B);
                Assert.True(round.confirmScreen);
                driver.Press(GameDriver.B);
                Assert.False(round.confirmScreen);
                driver.Press(Keys.Escape);
                driver.Press(Keys.Escape);
                Assert.False(round.confirmScreen);
                driver.Press(Keys.Escape);
                driver.Press(GameDriver.A);
                driver.RunUntil(() => driver.Screen("MainMenu").CurrentScreenState == Screen.ScreenState.Active);
                Assert.Equal(Screen.ScreenState.Hidden, round.CurrentScreenState);
                // On the keyboard, A answers the prompt as the controller's A does.
                driver.Press(Keys.Enter);
                driver.RunUntil(() => driver.Screen("Difficulty").CurrentScreenState == Screen.ScreenState.Active);
                driver.Press(Keys.Enter);
                // The round is fetched again because the Enter on Difficulty started a new screen.
                round = (MainGameScreen)driver.Screen("MainGame");
                driver.RunUntil(() => round.CurrentScreenState == Screen.ScreenState.Active);
                driver.Press(Keys.Escape);
                driver.Press(Keys.A);
                driver.RunUntil(() => driver.Screen("MainMenu").CurrentScreenState == Screen.ScreenState.Active);
            }
        }

        [Fact]
        public void TheKeypadWrapsAtBothEndsOfBothRows()
        {
            using (GameDriver driver = new GameDriver())
            {
                MainGameScreen round = driver.StartRound(0);
                // Selection starts at key 0; keys 0-12 form one row and 13-25 the other. Left at 0
                // wraps to 12, Right at 12 to 0, Left at 13 to 25, Right at 25 to 13, and Up and
                // Down switch rows at the same column.
                driver.Press(Keys.Left);
                Assert.Equal(12, round.selectedKey);
                driver.Press(GameDriver.DPadRight);
                Assert.Equal(0, round.selectedKey);
                driver.Press(Keys.Up);
                Assert.Equal(13, round.selectedKey);
                driver.Press(Keys.Left);
                Assert.Equal(25, round.selectedKey);
                driver.Press(Keys.Right);
                Assert.Equal(13, round.selectedKey);
                driver.Press(GameDriver.DPadDown);
                Assert.Equal(0, round.selectedKey);
            }
        }
    }
}
