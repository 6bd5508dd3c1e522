/*
 * Plain holder for one player's controller index, an integer difficulty, a gamer profile and a
 * gamertag, with no checks on any value.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

namespace XNALibrary
{
    public class PlayerData
    {
        private PlayerIndex index;
        private int difficulty;
        private GamerProfile profile;
        private string gamertag;

        public PlayerIndex Index
        {
            get { return index; }
            set { index = value; }
        }
        public int Difficulty
        {
            get { return difficulty; }
            set { difficulty = value; }
        }
        public GamerProfile Profile
        {
            get { return profile; }
            set { profile = value; }
        }
        public string Gamertag
        {
            get { return gamertag; }
            set { gamertag = value; }
        }

        /// <summary>
        /// Only the index is set, to player one; difficulty starts at 0, and profile and gamertag
        /// start as null.
        /// </summary>
        public PlayerData()
        {
            index = PlayerIndex.One;
        }
        
    }
}
