/*
 * Tests whether two sprites touch by comparing their opaque pixels. Each sprite gets a world
 * transform built from its origin, scale, rotation and position. A's transform is then combined
 * with the inverse of B's, so that each pixel of A's frame lands in B's frame. The test returns
 * true at the first pair of pixels where both have nonzero alpha.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace XNALibrary
{
    public static class Collision
    {
        public static bool PerPixelCollision(Sprite spriteA, Sprite spriteB)
        {
            // The whole texture sheet is read, so frame pixels are found by offsetting into the
            // full sheet.
            Color[] bitsA = new Color[spriteA.texture.Width * spriteA.texture.Height];
            spriteA.texture.GetData(bitsA);
            Color[] bitsB = new Color[spriteB.texture.Width * spriteB.texture.Height];
            spriteB.texture.GetData(bitsB);

            Matrix transformA = Matrix.CreateTranslation(new Vector3(-spriteA.Origin, 0.0f)) * Matrix.CreateScale(spriteA.Scale.X, spriteA.Scale.Y, 1) * Matrix.CreateRotationZ(spriteA.Rotation) * Matrix.CreateTranslation(new Vector3(spriteA.Position, 0.0f));

            Matrix transformB = Matrix.CreateTranslation(new Vector3(-spriteB.Origin, 0.0f)) * Matrix.CreateScale(spriteB.Scale.X, spriteB.Scale.Y, 1) * Matrix.CreateRotationZ(spriteB.Rotation) * Matrix.CreateTranslation(new Vector3(spriteB.Position, 0.0f));

            // In XNA's row-vector order this takes a pixel of A from local to world space and then
            // into B's local space.
            Matrix transformBToA = transformA * Matrix.Invert(transformB);

            for (int yA = 0; yA < spriteA.FrameRect.Height; yA++)
            {
                for (int xA = 0; xA < spriteA.FrameRect.Width; xA++)
                {
                    Vector2 positionInB = Vector2.Transform(new Vector2(xA, yA), transformBToA);
                    // Rounds to the nearest texel of B; points that fall outside B's frame are
                    // skipped.
                    int xB = (int)Math.Round(positionInB.X);
                    int yB = (int)Math.Round(positionInB.Y);

                    if (0 <= xB && xB < spriteB.FrameRect.Width && 0 <= yB && yB < spriteB.FrameRect.Height)
                    {
                        // The index is the row times the texture width plus the column, shifted by
                        // the frame's top-left corner: a frame at (32,0) in a 128-wide texture
                        // gives pixel (2,1) the index 1*128+32+2 = 162.
                        Color colorA = bitsA[(spriteA.FrameRect.Top + yA) * spriteA.texture.Width + spriteA.FrameRect.Left + xA];
                        Color colorB = bitsB[(spriteB.FrameRect.Top + yB) * spriteB.texture.Width + spriteB.FrameRect.Left + xB];

                        if (colorA.A > 0 && colorB.A > 0)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
    }
}
