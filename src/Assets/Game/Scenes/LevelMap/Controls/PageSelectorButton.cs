/*
 * Tints a page-arrow button's Body image with ActiveColor when it has a page to move to, and with
 * the default colour otherwise; only the colour changes, not whether the button responds.
 */
using UnityEngine.UI;
using Assets.Game.Behaviours;
using Assets.Game.Controls;
using Assets.Game.Tools;

namespace Assets.Game.Scenes.LevelMap.Controls
{
    public class PageSelectorButton : ButtonBase
    {
        private static readonly UnityEngine.Color ActiveColor = ColorHelper.FromRGB(118, 215, 255);

        public void SetState(bool isEnabled)
        {
            if (isEnabled)
            {
                Cache.FromImage("Body").color = ActiveColor;
            }
            else
            {
                Cache.FromImage("Body").color = ColorHelper.DefaultColor;
            }
        }
    }
}
