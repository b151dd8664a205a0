/*
 * Draws text from a font strip of 9×10-pixel cells laid out A to Z; only uppercase letters are
 * drawn.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace WindowsGame1
{
    public class bmp_String
    {
        private String word;


        public bmp_String()
        {
        }

        public void DrawString(SpriteBatch spBatch, string text, Texture2D font, Vector2 position, float Scaling)
        {
            for (int i = 0; i < text.Length; i++)
            {
                int character = text[i];

                // Every character, drawn or skipped, advances by 8 × Scaling, so spaces and
                // lowercase leave gaps; "AB" at scale 3 draws B 24 pixels to the right, from
                // source X 9.
                if (character >= 'A' && character <= 'Z')
                {
                    character -= 'A';
                    spBatch.Draw(font,
                        new Vector2(position.X + (i * 8 * Scaling) , position.Y),
                        new Rectangle(character * 9, 0, 9, 10),
                        Color.White,
                        0,
                        Vector2.Zero,
                        Scaling,
                        SpriteEffects.None,
                        1);
                }
            }
        }

    }
}
