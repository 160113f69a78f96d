/*
 * Holds a flat, row-major Color buffer, blends single pixels into it, and copies the result into a
 * Texture2D.
 */
using UnityEngine;

namespace Assets.Game.Scenes.Play.Tools.Contracts
{
    public class SpriteArray
    {
        public int Width;
        public int Height;

        private Color[] _pixels;

        public SpriteArray(Color[] pixels, int width, int height)
        {
            Width = width;
            Height = height;

            // Keeps a reference to the caller's array, so ColorLerp writes into that same array.
            _pixels = pixels;
        }


        /// <summary>
        /// The index is x + y * Width: with Width 4, (1, 2) is index 9. Alpha above 1 overwrites
        /// the pixel, alpha from 0 to 1 blends it toward pix, and negative alpha leaves it
        /// unchanged. Example: r 0.2 toward 1 with a = 0.5 gives 0.6.
        /// </summary>
        public void ColorLerp(int x, int y, Color pix)
        {
            var a = pix.a;
            if (a > 1)
            {
                _pixels[x + y * Width] = pix;
            }
            else if (a >= 0)
            {
                var index = x + y * Width;
                var clr = _pixels[index];
                _pixels[index] = new Color(
                    clr.r + (pix.r - clr.r) * a,
                    clr.g + (pix.g - clr.g) * a,
                    clr.b + (pix.b - clr.b) * a,
                    clr.a + (pix.a - clr.a) * a);
            }
        }

        public void ApplyTo(Texture2D tex)
        {
            tex.SetPixels(_pixels);
            // SetPixels alone does not update the texture; Apply uploads the changed pixels.
            tex.Apply();
        }
    }
}
