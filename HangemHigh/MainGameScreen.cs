/*
 * Runs one round of hangman. A line from the word file becomes a hidden phrase shown as
 * underscores, the player moves over a two-row, 26-key pad to guess letters, and each miss
 * advances the gallows animation. Update runs everything in a set order: sprite animation, the win
 * test, input, then the scripted win sequence (the sheriff walks in and fires, and the bullet
 * flies left) or the loss sequence. Both endings slide the keypad away and run a stamp animation,
 * which Draw turns into a result mark and a "press Y" prompt. Scores live in the static Game.won
 * and Game.total.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using XNALibrary;

namespace HangemHigh
{
    public class MainGameScreen : Screen
    {
        public Sprite background;

        public Sprite hangMan;
        public Sprite sheriff;
        public Sprite bullet;
        public Sprite stamp;

        public Sprite loseMark;
        public Sprite winMark;

        public Sprite pressY;

        public Sprite confirm;

        /// <summary>
        /// Once either flag is true, guessing ends and HandleInput switches to scoring and restart
        /// handling.
        /// </summary>
        public bool winScenerio = false;
        public bool loseScenerio = false;

        /// <summary>
        /// One-shot flags for HandleWin: each stage does its setup once and then sets its flag, so
        /// later updates skip that setup.
        /// </summary>
        public bool sherriffWalked = false;
        public bool sherriffPulledGun = false;
        public bool showBullet = false;
        public bool bulletStruck = false;

        /// <summary>
        /// Draw sets these from the stamp's frame, and HandleInput reads them, so the pad's Y only
        /// restarts the round after Draw has shown a mark.
        /// </summary>
        public bool drawLoseMark = false;
        public bool drawWinMark = false;
        public bool drawPressY = false;

        public bool playWhew = false;
        public bool playDead = false;
        /// <summary>
        /// Keeps a finished round from being counted more than once, however many updates it stays
        /// on screen.
        /// </summary>
        public bool changeScore = false;

        public bool confirmScreen = false;

        /// <summary>
        /// drawnWord is the raw line from the reader. completeWord is the answer with spaces,
        /// apostrophes and commas put back. guessedWord is aligned with completeWord, showing "_"
        /// for each letter not yet found. remainingWord holds the letters still to find and becomes
        /// "" on a win.
        /// </summary>
        public string drawnWord;
        public string completeWord;
        public string guessedWord;
        public string remainingWord;

        public KeyPad keyPad;
        /// <summary>
        /// Index into keyPad.keys: 0 to 12 is the first row and 13 to 25 the second.
        /// </summary>
        public int selectedKey;

        public WordReader reader;

        public MainGameScreen(ScreenManager screenManager)
        {
            this.screenManager = screenManager;

            background = new Sprite();
            // Each wrong guess adds one to hangMan.CurrFrame. HandleLoss or HandleWin later
            // replace this sprite with a new one, at the same position and scale.
            hangMan = new Sprite(3, 4, 400, 600, 11, 6.0f);
            hangMan.Position = new Vector2(230, 454);
            hangMan.SetScale(0.5f, 0.5f);
            hangMan.Play(0);
            sheriff = new Sprite(4, 4, 200, 450, 9, 12.0f);
            // HandleWin plays "shoot" once the sheriff stops walking, and the bullet is released
            // while this animation is on frame 12.
            sheriff.AddAnimation("shoot", 10, 13, false, Color.White);
            sheriff.SetPosition(1300, 448);
            sheriff.SetScale(0.65f, 0.65f);
            sheriff.Play(0);
            stamp = new Sprite(6, 4, 600, 400, 23, 10.0f);
            stamp.Position = new Vector2(500, 400);
            stamp.Play(1);
            loseMark = new Sprite();
            loseMark.Position = new Vector2(670, 260);
            winMark = new Sprite();
            winMark.Position = new Vector2(670, 260);
            confirm = new Sprite();
            pressY = new Sprite();
            pressY.Position = new Vector2(670, 550);
            bullet = new Sprite();
            // The bullet stays parked here until HandleWin moves it to its start point, and Draw
            // only shows it while showBullet is set.
            bullet.SetPosition(2000, 2000);
            keyPad = new KeyPad(this.screenManager);
            reader = new WordReader(this.screenManager);
            selectedKey = 0;

        }
        public override void LoadContent()
        {
            background.LoadContent(screenManager.Content, "Background");
            hangMan.LoadContent(screenManager.Content, "gallow");
            sheriff.LoadContent(screenManager.Content, "cowboy");
            bullet.LoadContent(screenManager.Content, "bullet");
            stamp.LoadContent(screenManager.Content,"iron");
            loseMark.LoadContent(screenManager.Content, "sorrypartner");
            winMark.LoadContent(screenManager.Content, "winner");
            pressY.LoadContent(screenManager.Content, "pressy");
            confirm.LoadContent(screenManager.Content, "ConfirmMenu");
            // Replaces the keypad made in the constructor before loading its content.
            keyPad = new KeyPad(screenManager);
            keyPad.LoadContent();

            reader.OpenFile();
            drawnWord = reader.LoadLine();

            completeWord = reader.formatWord(drawnWord);
            remainingWord = completeWord;

            // Adds one underscore per character of completeWord. guessedWord starts as null, and
            // in C# appending a string to null gives that string, so the first pass yields "_".
            for (int i = 0; i < completeWord.Length; i++)
            {
                guessedWord += "_";
            }

            // Takes the phrase after the colon, skipping the colon and the character after it, and
            // strips the "[l]" line-break markers so that indices match the phrase as it is
            // played.
            String sentence = drawnWord.Substring(drawnWord.IndexOf(":") + 2);
            sentence = sentence.Replace("[l]", "");
            // Inserts each space, apostrophe and comma, at its index in the phrase, into both
            // completeWord and guessedWord, so the two stay aligned and these characters show
            // without being guessed. For example, with phrase "A B" and completeWord "AB", x = 1
            // gives completeWord "A B" and guessedWord "_ _". ToCharArray reads the phrase itself,
            // which the inserts never change.
            for (int x = 0; x < sentence.Length; x++)
            {
                char[] overallWord = sentence.ToCharArray();
                if (overallWord[x].ToString() == " ")
                {
                    completeWord = completeWord.Insert(x, " ");
                    guessedWord = guessedWord.Insert(x, " ");
                }
                if (overallWord[x].ToString() == "'")
                {
                    completeWord = completeWord.Insert(x, "'");
                    guessedWord = guessedWord.Insert(x, "'");
                }
                if (overallWord[x].ToString() == ",")
                {
                    completeWord = completeWord.Insert(x, ",");
                    guessedWord = guessedWord.Insert(x, ",");
                }
            }
        }
        //listen for input
        public override void HandleInput()
        {

            // All input, the quit prompt included, is ignored unless the screen is Active.
            if (CurrentScreenState == ScreenState.Active)
            {
                if (!confirmScreen)
                {
                    // Left wraps within the current row: 0 goes to 12 and 13 goes to 25, otherwise
                    // the index drops by one. For example, 13 becomes 12 after the decrement, and
                    // the first check then maps it to 25.
                    if (screenManager.Input.ThumbStickTimedLeft(screenManager.Player.Index, false)
                        || screenManager.Input.keyPressed(Keys.Left)
                        || screenManager.Input.ButtonPressed(screenManager.Player.Index, Buttons.DPadLeft)) //is the left key pressed?
                    {
                        screenManager.AudioManager.PlaySound("Click");
                        selectedKey--;
                        if (selectedKey == 12) //go to last key
                            selectedKey = 25;
                        if (selectedKey < 0) //overflow of keys, start over
                            selectedKey = 12;
                    }

                    // Right also wraps within the row: 12 goes straight to 0, and 25 becomes 26,
                    // which the second check maps to 13.
                    if (screenManager.Input.ThumbStickTimedRight(screenManager.Player.Index, false)
                        || screenManager.Input.keyPressed(Keys.Right)
                        || screenManager.Input.ButtonPressed(screenManager.Player.Index, Buttons.DPadRight)) //is the right key pressed?
                    {
                        screenManager.AudioManager.PlaySound("Click");
                        if (selectedKey != 12) //if the last option is not selected
                            selectedKey++; //move like normal
                        else selectedKey = 0; //go to first key
                        if (selectedKey == 26) //overflow of keys, start over
                            selectedKey = 13;
                    }

                    // With only two rows, up and down both move 13 keys to the other row and keep
                    // the column. For example, 5 becomes 18 and 18 becomes 5.
                    if (screenManager.Input.ThumbStickTimedUp(screenManager.Player.Index, false)
                        || screenManager.Input.keyPressed(Keys.Up)
                        || screenManager.Input.ButtonPressed(screenManager.Player.Index, Buttons.DPadUp)) //is the up key pressed?
                    {
                        screenManager.AudioManager.PlaySound("Click");
                        if (selectedKey > 12) //if on the second row, then
                            selectedKey -= 13; //move like normal
                        else selectedKey += 13; //if on the first row, go to the last row
                    }

                    if (screenManager.Input.ThumbStickTimedDown(screenManager.Player.Index, false)
                        || screenManager.Input.keyPressed(Keys.Down)
                        || screenManager.Input.ButtonPressed(screenManager.Player.Index, Buttons.DPadDown)) //is the down key pressed?
                    {
                        screenManager.AudioManager.PlaySound("Click");
                        if (selectedKey < 13) //if on the first row, then
                            selectedKey += 13; //move like normal
                        else selectedKey -= 13; //if on the second row, go to the first row
                    }
                    // Opens the quit prompt. The prompt's own B handling is in the else branch, so
                    // this same call cannot close it again.
                    if (screenManager.Input.ButtonPressed(screenManager.Player.Index, Buttons.B) ||
                        screenManager.Input.keyPressed(Keys.Escape))
                    {
                        confirmScreen = true;
                    }

                    if (!loseScenerio && !winScenerio)
                    {
                        //if the (a) or (a) keyboard buttons were pressed,
                        if ((screenManager.Input.ButtonPressed(screenManager.Player.Index, Buttons.A) ||
                            screenManager.Input.keyPressed(Keys.A)) && keyPad.keys[selectedKey].CurrentState != TypeKey.states.dead)
                        {

                            keyPad.keys[selectedKey].CurrentState = TypeKey.states.used;
                            // Walks the letter's occurrences in completeWord. The first pass
                            // searches from 0, and later passes search from one past the last hit,
                            // copying each hit into guessedWord at the same index. If the first
                            // search finds nothing, the guess is a miss: the gallows frame goes up
                            // by one and the loop stops. For example, "A" in "BANANA" is found at
                            // 1, 3 and 5.
                            int check = 0;

                            for (int i = 0; i < guessedWord.Length; i++)
                            {
                                if (i > 0)
                                    check = completeWord.IndexOf(keyPad.keys[selectedKey].Character.ToString(), check + 1); //find position of any char that matches keypad        
                                else check = completeWord.IndexOf(keyPad.keys[selectedKey].Character.ToString(), check); //find position of any char that matches keypad

                                if (check >= 0) //if position found
                                {
                                    guessedWord = guessedWord.Remove(check, 1); //change guess word to include new found letter
                                    guessedWord = guessedWord.Insert(check, keyPad.keys[selectedKey].Character.ToString()); //change guess word to include new found letter
                                }
                                else if (check < 0 && i == 0)
                                {
                                    hangMan.CurrFrame++;
                                    break;
                                }
                            }
                            // Removes every copy of the letter from remainingWord, so Update sees
                            // "" once all letters are found and sets winScenerio.
                            remainingWord = remainingWord.Replace(keyPad.keys[selectedKey].Character.ToString(), "");
                        }
                    }
                    else
                    {
                        // Adds the finished round to Game.total, and to Game.won if it was a win,
                        // exactly once.
                        if (!changeScore)
                        {
                            Game.total++;
                            if(winScenerio)
                                Game.won++;
                            changeScore = true;
                        }
                        // && binds tighter than ||, so the mark check only applies to the pad's Y
                        // button. The keyboard Y restarts as soon as the round has ended.
                        if (screenManager.Input.keyPressed(Keys.Y) || (screenManager.Input.ButtonPressed(screenManager.Player.Index, Buttons.Y) && (drawLoseMark || drawWinMark)))
                        {
                            // A fresh MainGameScreen replaces this one under the same name, and
                            // the swap from "MainGame" to "MainGame" then shows the new instance.
                            screenManager.ReplaceScreen("MainGame", "MainGame", new MainGameScreen(screenManager));
                            screenManager.SwapScreen("MainGame", "MainGame");
                        }
                    }

                }
                else
                {
                    // In the quit prompt, A leaves for the main menu, and B or Escape closes the
                    // prompt and returns to the round.
                    if (screenManager.Input.ButtonPressed(screenManager.Player.Index, Buttons.A) ||
                        screenManager.Input.keyPressed(Keys.A))
                    {
                        screenManager.SwapScreen("MainGame", "MainMenu");
                    }
                    if (screenManager.Input.ButtonPressed(screenManager.Player.Index, Buttons.B) ||
                        screenManager.Input.keyPressed(Keys.Escape))
                    {
                        confirmScreen = false;
                    }
                }

                base.HandleInput();
            }
        }
        //update the screen
        public override void Update(GameTime gameTime)
        {
            // Order matters here. Animations advance first, and the win test runs before input, so
            // a word completed on the last update blocks further guesses. HandleWin and HandleLoss
            // then react to the frame changes that HandleInput has just made.
            hangMan.Update(gameTime);
            sheriff.Update(gameTime);
            keyPad.Update(selectedKey); //update the key pad with the selected key

            if (remainingWord == "")
                winScenerio = true;

            //move bullet depending on where it is
            if(showBullet)
                bullet.Position = new Vector2(bullet.Position.X - 9f, bullet.Position.Y - 0.777f);
            //if the man loses, display stamp on paper
            if (loseScenerio && hangMan.CurrFrame == 1)
            {
                stamp.Update(gameTime);
            }
            //if the man wins, display stamp on paper
            if (winScenerio && bulletStruck && hangMan.LoopNumber <= 0)
            {
                stamp.Update(gameTime);
            }
            HandleInput();
            HandleWin();
            HandleLoss();
            base.Update(gameTime);
        }
        //draw the screen
        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();

            background.Draw(spriteBatch, 0, 0, ScreenManager.ScreenWidth, ScreenManager.ScreenHeight, new Color(Color.White, this.TransitionAlpha));

            //draw the guess word to the screen
            String sentence = drawnWord.Substring(0, drawnWord.IndexOf(":") + 1) + "  ";
            int startSpaceSpacing = sentence.Length;
            sentence += guessedWord;
            String sentence2 = drawnWord.Substring(drawnWord.IndexOf(":") + 2);
            // guessedWord has no "[l]" markers, so the marker's index in the raw phrase equals the
            // number of characters before it in guessedWord, and the newline lands at that point.
            // A marker at index 0 fails the > 0 test and adds no newline.
            int indexOfNewLine = sentence2.IndexOf("[l]");
            if (indexOfNewLine > 0)
                sentence = sentence.Insert(indexOfNewLine + startSpaceSpacing, "\n");
            // Widens the guessed part for display: a space is added after each underscore, and
            // each space in the phrase gets two more. The x increments skip the inserted spaces so
            // they are not widened again, and the char array is rebuilt each pass because sentence
            // keeps growing. For example, "_ _" becomes "_    _ ".
            for (int x = startSpaceSpacing; x < sentence.Length; x++)
            {
                char[] overallWord = sentence.ToCharArray();
                if (overallWord[x].ToString() == "_")
                {
                    sentence = sentence.Insert(x + 1, " ");
                    x++;
                }
                else if (overallWord[x].ToString() == " ")
                {
                    sentence = sentence.Insert(x + 1, "  ");
                    x += 2;
                }
            }
            // Indents the second line by startSpaceSpacing * 1.5 + 1 spaces, with the loop
            // rounding up. A label part of length 8 gives 13 spaces, and a length of 7 gives 12.
            int newLine = sentence.IndexOf("\n");
            if(newLine > 0)
            {
                for(int x = 0; x < (startSpaceSpacing*1.5)+1; x++)
                    sentence = sentence.Insert(newLine + 1, " ");
            }

            // The text is placed half its measured size in from the safe area's top-left corner,
            // plus 5 units to the right.
            screenManager.GameText.Draw(sentence,
    new Vector2(screenManager.SafeArea.Left + screenManager.GameText.Measure(sentence).X / 2 + 5,
    screenManager.SafeArea.Top + screenManager.GameText.Measure(sentence).Y / 2),
    new Color(Color.Firebrick, this.TransitionAlpha));
            //draw the score
            String score = Game.won.ToString() + "/" + Game.total.ToString();
            // The score reads won/total and sits near the bottom of the safe area: half its height
            // up from the bottom, then 15 units down.
            screenManager.GameText.Draw(score,
    new Vector2(screenManager.SafeArea.Left + screenManager.GameText.Measure(score).X / 2 + 5,
    screenManager.SafeArea.Bottom - screenManager.GameText.Measure(score).Y / 2 + 15),
    new Color(Color.Firebrick, this.TransitionAlpha));

            hangMan.Draw(spriteBatch, new Color(Color.White, this.TransitionAlpha));
            sheriff.Draw(spriteBatch, new Color(Color.White, this.TransitionAlpha));
            keyPad.Draw(spriteBatch, this.TransitionAlpha);
            // These checks run in Draw and set flags that HandleInput reads. The result mark
            // appears once the stamp passes frame 11, and the "press Y" prompt once it reaches
            // frame 22.
            if (loseScenerio && stamp.CurrFrame > 11)
            {
                drawLoseMark = true;
            }
            if (drawLoseMark)
            {
                loseMark.Draw(spriteBatch, new Color(Color.White, this.TransitionAlpha));
            }
            if (drawWinMark && stamp.CurrFrame >= 22)
                drawPressY = true;
            if (winScenerio && stamp.CurrFrame > 11)
            {
                drawWinMark = true;
            }
            if (drawWinMark)
            {
                winMark.Draw(spriteBatch, new Color(Color.White, this.TransitionAlpha));
            }
            if (drawLoseMark && stamp.CurrFrame >= 22)
                drawPressY = true;
            if (drawPressY)
                pressY.Draw(spriteBatch, new Color(Color.White, this.TransitionAlpha));
            //draw the stamp
            if ((loseScenerio && stamp.LoopNumber > 0 && hangMan.CurrFrame == 1))
            {
                stamp.Draw(spriteBatch, new Color(Color.White, this.TransitionAlpha));
            }
            if ((winScenerio && bulletStruck && hangMan.LoopNumber <= 0 && stamp.LoopNumber > 0))
            {
                stamp.Draw(spriteBatch, new Color(Color.White, this.TransitionAlpha));
            }
            if (showBullet)
                bullet.Draw(spriteBatch, new Color(Color.White, this.TransitionAlpha));
            if (confirmScreen)
            {
                // The quit prompt is centred on the screen and drawn last, so it covers everything
                // else.
                confirm.Position = ScreenManager.ScreenCenter;
                confirm.Draw(spriteBatch, new Color(Color.White, this.TransitionAlpha));
            }
            spriteBatch.End();

            base.Draw(spriteBatch);
        }
        //ending if the man wins
        public void HandleWin()
        {
            // Plays the win sequence over many updates, with each step gated by a flag or a sprite
            // state. The sheriff's walk animation starts once, and he moves 2 units left per
            // update until his LoopNumber runs out. Then he switches to "shoot", the gallows is
            // set to frame 10, and the bullet is placed at its start point.
            if (winScenerio)
            {
                if (!sherriffWalked)
                {
                    sheriff.Play(3, true);
                    sherriffWalked = true;
                }
                if (!sherriffPulledGun)
                {
                    sheriff.Position = new Vector2(sheriff.Position.X - 2, sheriff.Position.Y);
                    if (sheriff.LoopNumber <= 0)
                    {
                        sheriff.LoopNumber = 1;
                        sheriff.PlayAnimation("shoot");
                        sherriffPulledGun = true;
                        hangMan.CurrFrame = 10;
                        bullet.Position = new Vector2(1030, 411);
                    }
                }
                // This test stays true for every update the sheriff spends on frame 12, so the
                // sound is only started when it is not already playing.
                if ((int)sheriff.CurrFrame == 12)
                {
                    showBullet = true;
                    if (!screenManager.AudioManager.IsSoundPlaying("Bullet"))
                        screenManager.AudioManager.PlaySound("Bullet");
                }
                // Once the bullet passes X = 200, the gallows sprite is swapped for the "whew"
                // sheet at the same position and scale. bulletStruck stops this from happening
                // again.
                if (bullet.Position.X < 200 && !bulletStruck)
                {
                    hangMan = new Sprite(1, 4, 400, 600, 3, 6.0f);
                    hangMan.LoadContent(screenManager.Content, "whew");
                    hangMan.Position = new Vector2(230, 454);
                    hangMan.SetScale(0.5f, 0.5f);
                    hangMan.Play(1, false);
                    bulletStruck = true;
                }
                if (bulletStruck)
                {
                    // The whew sound is played once, after the new sprite passes frame 2.
                    if (!playWhew && hangMan.CurrFrame > 2)
                    {
                        if (!screenManager.AudioManager.IsSoundPlaying("Whew"))
                            screenManager.AudioManager.PlaySound("Whew");
                        playWhew = true;
                    }
                }
                HandleKeyPad();
            }
        }
        //hides and spawns the keypad if needed
        public void HandleKeyPad()
        {
            // Moves the board down 2 units per call during either ending. On a win this is called
            // from both HandleWin and HandleLoss, so the board drops 4 units per update, against 2
            // on a loss.
            if (winScenerio || loseScenerio)
            {
                keyPad.keyPadBoard.SetPosition(keyPad.keyPadBoard.Position.X, keyPad.keyPadBoard.Position.Y + 2.0f);
            }
        }
        //ending if the man loses
        public void HandleLoss()
        {
            // A loss is triggered when the gallows reaches frame 11 on difficulties 0 and 1, or
            // frame 6 on difficulty 2. The sprite is then swapped for the "stickman dies" image,
            // and loseScenerio ends guessing. Other difficulty values have no loss check.
            if (screenManager.Player.Difficulty == 0)
            {
                if (hangMan.CurrFrame == 11)
                {
                    hangMan = new Sprite(1, 2, 400, 600, 1, 1.0f);
                    hangMan.LoadContent(screenManager.Content, "stickman dies");
                    hangMan.Position = new Vector2(230, 454);
                    hangMan.SetScale(0.5f, 0.5f);
                    hangMan.Play(1, false);
                    loseScenerio = true;
                    if (!playDead)
                    {
                        playDead = true;
                    }
                }
            }
            if (screenManager.Player.Difficulty == 1)
            {
                if (hangMan.CurrFrame == 11)
                {
                    hangMan = new Sprite(1, 2, 400, 600, 1, 1.0f);
                    hangMan.LoadContent(screenManager.Content, "stickman dies");
                    hangMan.Position = new Vector2(230, 454);
                    hangMan.SetScale(0.5f, 0.5f);
                    hangMan.Play(1, false);
                    loseScenerio = true;
                    if (!playDead)
                    {
                        playDead = true;
                    }
                }
            }
            if (screenManager.Player.Difficulty == 2)
            {
                if (hangMan.CurrFrame == 6)
                {
                    hangMan = new Sprite(1, 2, 400, 600, 1, 1.0f);
                    hangMan.LoadContent(screenManager.Content, "stickman dies");
                    hangMan.Position = new Vector2(230, 454);
                    hangMan.SetScale(0.5f, 0.5f);
                    hangMan.Play(1, false);
                    loseScenerio = true;
                    if (!playDead)
                    {
                        playDead = true;
                    }
                }
            }
            // Runs on every update, but does nothing until an ending flag is set.
            HandleKeyPad();
        }
    }
}
