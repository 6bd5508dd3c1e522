using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using XNALibrary;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;

namespace HangemHigh
{
    public class WordReader
    {
        ScreenManager screenManager;
        string file;
        /// <summary>
        /// Static, so the no-repeat pool is shared by every WordReader and survives new instances.
        /// poolFile is the list it was drawn from.
        /// </summary>
        static List<string> remainingWords = new List<string>();
        static string poolFile;
        public WordReader(ScreenManager screenManager)
        {
            this.screenManager = screenManager;
            OpenFile();
        }
        Random rand = new Random();
        public void OpenFile()
        {
            if (!Guide.IsTrialMode)
                file = "WordList" + screenManager.Player.Difficulty + ".txt";
            else
                file = "WordList" + (screenManager.Player.Difficulty + 3) + ".txt";

            file = Path.Combine(StorageContainer.TitleLocation, file);
        }

        public string LoadLine()
        {
            List<string> allWords = new List<string>();
            // The file is read again on every call.
            using (StreamReader sr = new StreamReader(file))
            {
                string str = sr.ReadLine();
                while (str != null)
                {
                    // Add this word to the list.
                    allWords.Add(str);
                    str = sr.ReadLine();
                }
            }
            if (!Guide.IsTrialMode)
            {
                // The pool refills once it is empty or came from another list, so each word comes
                // up once per pass through the list being played.
                if (remainingWords.Count() == 0 || poolFile != file)
                {
                    remainingWords = allWords;
                    poolFile = file;
                }
                // Choose a random entry from the array
                int i = rand.Next(remainingWords.Count());
                string WordToPlay = remainingWords[i];
                remainingWords.RemoveAt(i);
                return WordToPlay;
            }
            else
            {
                // Trial mode picks with repeats and leaves the shared pool untouched.
                return allWords[rand.Next(allWords.Count())];
            }
        }

        public string formatWord(string wordToFormat)
        {
            string output = wordToFormat;
            // Strip any formatting markers (PERSON:, PLACE:, ACTION:, THING:)
            // which would otherwise show up in the word, and look silly (impossible?)
            // to guess.
            output = output.Replace("PERSON: ", "");
            output = output.Replace("PLACE: ", "");
            output = output.Replace("THING: ", "");
            output = output.Replace("ACTION: ", "");
            output = output.Replace("MOVIE: ", "");
            // Labels are removed only when followed by a space.
            output = output.Replace("PHRASE: ", "");
            // strip any punctuation characters
            output = output.Replace(" ", "");
            output = output.Replace(",", "");
            output = output.Replace("'", "");
            output = output.Replace("[l]", "");
            return output;
        }
    }
}
