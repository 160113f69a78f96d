/*
 * Shows a countdown until hearts are restored and refills them once the wait has passed. Update
 * checks at most every 500 ms. RefreshHearts compares the current time with the last heart
 * decrease time stored in user prefs. Before 1200 seconds have passed it writes the remaining time
 * as mm:ss; after that it appends the maximum heart count and hides the frame. _heartAppended
 * blocks further refills until Refresh clears it, and a health potion purchase sets it as well.
 */
using System;
using Assets.Game.Controls;
using Assets.Game.Quests.Enums;
using Assets.Game.Scenes.Intro.SubFrames;
using Assets.Game.Scenes.Play.Controls;
using Assets.Game.Tools;
using UnityEngine;

namespace Assets.Game.Scenes.Play.SubFrames
{
    public class HeartsFrame : FrameBase
    {
        public override void Refresh()
        {
            // Clearing the flag lets the countdown and the refill run again each time the frame is
            // refreshed.
            _heartAppended = false;
        }

        public override void ButtonClick(GameObject buttonObject)
        {
            switch (buttonObject.name)
            {
                case "HelpButton":
                    ShowFrame<HelpFrame>();
                    break;

                case "HealtPotionButton":
                    {
                        // The flag and Hide run only inside the callback given to
                        // CountScript.Execute. Once the flag is set, RefreshHearts leaves the
                        // timer text and the hearts alone until the next Refresh.
                        Cache.FromCache<CountScript>("HealtPotionButton/Count").Execute(() =>
                        {
                            _heartAppended = true;
                            Hide();
                        });
                    }
                    break;

                case "MenuButton":
                    SceneSelector.OpenMenuScene();
                    break;
            }
        }

        public override void Activate()
        {
            GooglePlayAnalitics.ShowView(Game.Enums.ViewType.Hearts);
        }

        public override void OnEvent(string eventName)
        {
            switch (eventName)
            {
                case "BackButton":
                    Hide();
                    break;
            }
        }

        private const int HeartWaitSecond = 1200; //20 minute to restore
        private DateTime _prevTime;
        private bool _heartAppended;

        public void Update()
        {
            // _prevTime starts at the default DateTime, so the first Update always goes through to
            // RefreshHearts.
            if ((DateTime.Now - _prevTime).TotalMilliseconds < 500)
            {
                return;
            }
            RefreshHearts();
        }

        private void RefreshHearts()
        {
            // The timestamp is taken before the early return, so the 500 ms throttle still applies
            // after hearts were appended.
            _prevTime = DateTime.Now;
            if (_heartAppended)
            {
                return;
            }
            var lastTime = GamePrefs.User.GetLastHeartDecreaseTime();
            var differenceTime = (DateTime.Now - lastTime).TotalSeconds;
            if (differenceTime >= HeartWaitSecond)
            {
                Cache.FromText("Heart/Time").text = "00:00";
                GamePrefs.User.AppendValue(RewardType.Hearts, GamePrefs.User.GetMaxHearts());
                _heartAppended = true;
                Hide();
            }
            else
            {
                // Example: a difference of 1000.4 s leaves 199.6 s, which is added to a zero
                // DateTime and formatted as "03:19".
                Cache.FromText("Heart/Time").text = new DateTime().AddSeconds(HeartWaitSecond - differenceTime).ToString("mm:ss");
            }
        }
    }
}
