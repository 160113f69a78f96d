/*
 * Fills one level button on the level map with its two-digit number, a body tint, a rotated arrow
 * background and up to three lit stars. The owning frame sets Destination before it calls
 * SetLevel, because the arrow rotation is read from that field. It then calls SetSelected to swap
 * the background sprite and tint for the selected level. All visuals go through Cache lookups by
 * child path, so the button needs Text, Body, LevelBack and Stars/Star_1 to Star_3 children.
 */
using Assets.Game.Controls;
using Assets.Game.Enums;
using Assets.Game.Frames.Controls;
using Assets.Game.Tools;
using UnityEngine;

namespace Assets.Game.Frames.Controls
{
    public class SecondLevelButton : ButtonBase
    {
        private const string TextComponent = "Text";
        private const string BodyComponent = "Body";
        private const string Star1Component = "Stars/Star_1";
        private const string Star2Component = "Stars/Star_2";
        private const string Star3Component = "Stars/Star_3";

        /// <summary>
        /// Palette cycled by level index for paid buttons; with eight entries, neighbouring levels
        /// get different tints and the pattern repeats every eight levels.
        /// </summary>
        private static readonly Color[] Colors = new Color[] 
        {
            ColorHelper.FromRGB(255, 168, 77),
            ColorHelper.FromRGB(255, 237, 54),
            ColorHelper.FromRGB(209, 255, 156),
            ColorHelper.FromRGB(118, 255, 170),
            ColorHelper.FromRGB(124, 248, 255),
            ColorHelper.FromRGB(129, 217, 255),
            ColorHelper.FromRGB(223, 172, 255),
            ColorHelper.FromRGB(255, 129, 189)
        };

        private static readonly Color NotActiveStarColor = ColorHelper.FromRGB(0, 0, 0, 110);
        private static readonly Color ActiveStarColor = ColorHelper.FromRGB(255, 255, 255, 255);
        private static readonly Color SelectedColor = ColorHelper.FromRGB(255, 250, 68);

        /// <summary>
        /// Read by SetLevel to rotate the LevelBack arrow; a value with no case in that switch,
        /// such as the None set for the selected level, leaves the current rotation as it is.
        /// </summary>
        public ButtonDestination Destination;
        public ushort Level;

        public void SetSelected(bool isSelected, Sprite sprite)
        {
            Cache.FromImage("LevelBack").color = isSelected ? SelectedColor : ColorHelper.DefaultColor;
            Cache.FromImage("LevelBack").sprite = sprite;
        }

        public void SetLevel(byte page, ushort level, byte stars, bool isPaid)
        {
            Level = level;
            // Shown numbers are one-based and padded to at least two digits: level 0 becomes "01",
            // level 9 becomes "10" and level 99 becomes "100".
            string label = (level + 1).ToString();
            
            if (label.Length < 2)
            {
                label = "0" + label;
            }

            Cache.FromText(TextComponent).text = label;

            // All stars are dimmed first, so a reused button never keeps lit stars from the level
            // it showed before.
            Cache.FromImage(Star1Component).color = NotActiveStarColor;
            Cache.FromImage(Star2Component).color = NotActiveStarColor;
            Cache.FromImage(Star3Component).color = NotActiveStarColor;

            switch (Destination)
            {
                case ButtonDestination.Left:
                    Cache.FromTransform("LevelBack").rotation = Quaternion.Euler(0, 0, -90);
                    break;
                case ButtonDestination.Right:
                    Cache.FromTransform("LevelBack").rotation = Quaternion.Euler(0, 0, 90);
                    break;
                case ButtonDestination.Bottom:
                    Cache.FromTransform("LevelBack").rotation = Quaternion.Euler(0, 0, 0);
                    break;
                case ButtonDestination.Top:
                    Cache.FromTransform("LevelBack").rotation = Quaternion.Euler(0, 0, 180);
                    break;
            }

            if (isPaid)
            {
                // Odd pages shift the palette by four, so the same slot differs between
                // neighbouring pages: level 21 on page 1 uses Colors[(21 + 4) % 8] = Colors[1],
                // where the even-page rule would give Colors[5].
                if (page % 2 == 0)
                {
                    Cache.FromImage(BodyComponent).color = Colors[level % Colors.Length];
                }
                else
                {
                    Cache.FromImage(BodyComponent).color = Colors[(level + 4) % Colors.Length];
                }
            }
            else
            {
                Cache.FromImage(BodyComponent).color = ColorHelper.DefaultColor;
            }

            // Stars light cumulatively: stars = 2 lights the first two, and any value of 3 or more
            // lights all three.
            if (stars > 0)
            {
                Cache.FromImage(Star1Component).color = ActiveStarColor;
            }

            if (stars > 1)
            {
                Cache.FromImage(Star2Component).color = ActiveStarColor;
            }

            if (stars > 2)
            {
                Cache.FromImage(Star3Component).color = ActiveStarColor;
            }
        }
    }
}
