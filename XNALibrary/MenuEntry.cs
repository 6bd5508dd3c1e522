/*
 * Holds one menu item: its index, its text, and the position and angle at which it is drawn. The
 * shorter constructor leaves position at the zero vector and rotation at zero.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;

namespace XNALibrary
{
    public class MenuEntry
    {
        /// <summary>
        /// Stored as given; nothing here checks it against a place in any list.
        /// </summary>
        int entryIndex;
        string entryText;
        Vector2 position;
        float rotation;

        public int EntryIndex { get { return entryIndex; } set { entryIndex = value; } }
        public string EntryText { get { return entryText; } set { entryText = value; } }
        public Vector2 Position { get { return position; } set { position = value; } }
        public float Rotation { get { return rotation; } set { rotation = value; } }

        public MenuEntry(int entryIndex, string entryText)
        {
            this.entryIndex = entryIndex;
            this.entryText = entryText;
        }

        public MenuEntry(int entryIndex, string entryText, Vector2 position, float rotation)
        {
            this.entryIndex = entryIndex;
            this.entryText = entryText;
            this.position = position;
            this.rotation = rotation;
        }
    }
}
