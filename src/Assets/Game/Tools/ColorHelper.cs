using UnityEngine;

namespace Assets.Game.Tools
{
    public static class ColorHelper
    {
        /// <summary>
        /// The untinted colour of an image.
        /// </summary>
        public static readonly Color DefaultColor = Color.white;

        /// <summary>
        /// Builds a colour from 0..255 channels; alpha defaults to opaque.
        /// </summary>
        public static Color FromRGB(int r, int g, int b, int a = 255)
        {
            return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
        }
    }
}
