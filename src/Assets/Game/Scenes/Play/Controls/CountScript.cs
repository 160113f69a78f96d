/*
 * Shows and spends one kind of reward item from the user's stored counts. Each instance registers
 * itself in a static list on Start, so RefreshAll can update every counter after the stored values
 * change. Execute spends one item and runs the given action, or opens a shop when none are left.
 */
using System.Collections.Generic;
using Assets.Game.Behaviours;
using Assets.Game.Controls;
using Assets.Game.Quests.Enums;
using Assets.Game.Scenes.Intro.SubFrames;
using Assets.Game.Scenes.Play.SubFrames;
using Assets.Game.Tools;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Game.Scenes.Play.Controls
{
    public class CountScript : CachedBehaviour
    {
        public RewardType CountType;

        /// <summary>
        /// Holds every started counter; RefreshAll removes destroyed ones as it goes.
        /// </summary>
        private static List<CountScript> _counts = new List<CountScript>();

        public static void RefreshAll()
        {
            for (int i = 0; i < _counts.Count; i++)
            {
                var count = _counts[i];

                // Destroyed Unity objects compare equal to null, so they are removed here. The i--
                // keeps the element that shifts into slot i from being skipped.
                if (count == null)
                {
                    _counts.RemoveAt(i);
                    i--;

                    continue;
                }

                count.RefreshCount();
            }
        }

        public void Start()
        {
            if (!_counts.Contains(this))
            {
                _counts.Add(this);
            }

            RefreshCount();
        }

        public void OpenShop()
        {
            if (CountType == RewardType.HealthPotion)
            {
                FrameBase.ShowFrame<ShopFrame>();
            }
            else
            {
                var frame = FrameBase.ShowFrame<RewardShopFrame>();
                frame.SetRewardType(CountType);
            }
        }

        public void Execute(System.Action action)
        {
            var count = GamePrefs.User.GetValue(CountType);

            if (count > 0)
            {
                // Health potions go through their own method; other rewards are decremented by one
                // directly.
                if (CountType == RewardType.HealthPotion)
                {
                    GamePrefs.User.UseHealthPotion();
                }
                else
                {
                    GamePrefs.User.AppendValue(CountType, -1);
                }

                action();
            }
            else
            {
                OpenShop();
            }
        }

        public void RefreshCount()
        {
            var count = GamePrefs.User.GetValue(CountType);

            // With items in stock the number is shown. At zero the "Append" image appears and the
            // text is cleared.
            if (count > 0)
            {
                Cache.FromImage("Append").enabled = false;
                gameObject.GetComponent<Text>().text = count.ToString();
            }
            else
            {
                Cache.FromImage("Append").enabled = true;
                gameObject.GetComponent<Text>().text = string.Empty;
            }
        }

    }
}
