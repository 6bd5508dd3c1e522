using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using XNALibrary;

namespace HangemHigh
{
    /// <summary>
    /// The on-screen keypad: 26 keys, 'A' to 'Z', in two rows of 13 on the board sprite. Keys
    /// 0-12 are the first row and 13-25 the second.
    /// </summary>
    public class KeyPad
    {
        ScreenManager screenManager;
        public TypeKey[] keys;
        public Sprite keyPadBoard;
        /// <summary>
        /// Where the board is laid out; the keys move as far as the board has moved from here.
        /// </summary>
        Vector2 boardStart = new Vector2(780, 590);
        int selectedKey;

        public KeyPad(ScreenManager screenManager)
        {
            this.screenManager = screenManager;
            keys = new TypeKey[26];
            keyPadBoard = new Sprite();
        }

        public void LoadContent()
        {
            keyPadBoard.LoadContent(screenManager.Content, "keypad");
            keyPadBoard.Position = boardStart;
            for (int i = 0; i < keys.Length; i++)
            {
                // 64 pixels apart and centred on the board, the first row above its middle.
                keys[i] = new TypeKey((char)('A' + i), new Vector2(boardStart.X + (i % 13 - 6) * 64, boardStart.Y + (i / 13) * 70 - 35));
            }
        }

        public void Update(int selectedKey)
        {
            this.selectedKey = selectedKey;
            for (int i = 0; i < keys.Length; i++)
            {
                // A key used by a guess turns dead, so its letter can't be guessed twice.
                if (keys[i].CurrentState == TypeKey.states.used)
                    keys[i].CurrentState = TypeKey.states.dead;
                if (keys[i].CurrentState != TypeKey.states.dead)
                {
                    if (i == selectedKey)
                        keys[i].CurrentState = TypeKey.states.selected;
                    else
                        keys[i].CurrentState = TypeKey.states.normal;
                }
                keys[i].Position = keys[i].OriginalPosition + keyPadBoard.Position - boardStart;
            }
        }

        public void Draw(SpriteBatch spriteBatch, byte alpha)
        {
            keyPadBoard.Draw(spriteBatch, new Color(Color.White, alpha));
            for (int i = 0; i < keys.Length; i++)
            {
                // The selected key shows in Wheat even when dead, so the cursor stays visible.
                Color color = Color.Black;
                if (i == selectedKey)
                    color = Color.Wheat;
                else if (keys[i].CurrentState == TypeKey.states.dead)
                    color = Color.Gray;
                screenManager.GameText.Draw(keys[i].Character.ToString(), keys[i].Position, new Color(color, alpha));
            }
        }
    }
}
