/*
 * Represents one key of the on-screen keypad: its letter, its current position, the position it
 * was created at, and its state. MainGameScreen sets a key to used when its letter is guessed and
 * refuses guesses on dead keys. Character and OriginalPosition are fixed when the key is built,
 * while Position and CurrentState can be changed.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace HangemHigh
{
    public class TypeKey
    {
        char character;
        Vector2 position;
        Vector2 originalPosition;
        public enum states
        {
            normal,
            used,
            selected,
            dead
        }

        states currentState = states.normal;
        public states CurrentState
        {
            get { return currentState; }
            set { currentState = value; }
        }
        public char Character
        {
            get { return character; }
        }
        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }
        public Vector2 OriginalPosition
        {
            get { return originalPosition; }
        }
        public TypeKey(char character, Vector2 pos)
        {
            this.character = character;
            position = pos;
            // Both positions start out equal. originalPosition has no setter, so it keeps the
            // starting point after Position is moved.
            originalPosition = pos;
        }
    }
}
