/*
 * Wraps a SpriteFont, loaded by name through the manager's ContentManager, and draws strings
 * centred on a position. Each Draw measures the text and sets the origin to half its size, so the
 * given position becomes the middle of the text and rotation turns it about that point.
 * LoadContent must run before Measure or Draw, because font stays null until then.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace XNALibrary
{
    public class Text
    {
        ScreenManager screenManager;
        public ScreenManager ScreenManager { get { return screenManager; } set { screenManager = value; } }
        SpriteFont font;
        public SpriteFont Font { get { return font; } }
        float rotation;
        public float Rotation { get { return rotation; } set { rotation = value; } }
        Vector2 scale = Vector2.One;
        public Vector2 Scale { get { return scale; } set { scale = value; } }
        Vector2 origin;
        public Vector2 Origin { get { return origin; } set { origin = value; } }
        SpriteEffects effects;
        public SpriteEffects Effects { get { return effects; } set { effects = value; } }
        string fontName;

        public Text(ScreenManager screenManager, string fontName)
        {
            this.screenManager = screenManager;
            this.fontName = fontName;
        }

        public void LoadContent()
        {
            font = screenManager.Content.Load<SpriteFont>(fontName);
        }

        public Vector2 Measure(string text)
        {
            return font.MeasureString(text);
        }

        public void Draw(string text, Vector2 position, Color color)
        {
            // The origin is overwritten on every draw, so any value set through Origin has no
            // effect on drawing.
            origin.X = Measure(text).X / 2;
            origin.Y = Measure(text).Y / 2;

            screenManager.SpriteBatch.DrawString(
                font,
                text,
                position,
                color,
                rotation,
                origin,
                scale,
                effects,
                0);
        }

        /// <summary>
        /// Works like the other overload, but the rotation argument applies only to this call and
        /// the stored Rotation is left unchanged.
        /// </summary>
        public void Draw(string text, Vector2 position, Color color, float rotation)
        {
            origin.X = Measure(text).X / 2;
            origin.Y = Measure(text).Y / 2;

            screenManager.SpriteBatch.DrawString(
                font,
                text,
                position,
                color,
                rotation,
                origin,
                scale,
                effects,
                0);
        }
    }
}
