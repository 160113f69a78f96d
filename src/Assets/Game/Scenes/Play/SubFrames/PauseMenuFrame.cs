/*
 * Pause overlay for the play scene. Through ISlideBlockControl it always reports that sliding is
 * blocked. The menu button leaves through LoadingPanelFrame. The hint and restart buttons fire
 * Hint or Replay to the play scene and then hide the overlay. Restart on higher levels goes
 * through a counter first.
 */
using Assets.Game.Controls;
using Assets.Game.Controls.Base;
using Assets.Game.Enums;
using Assets.Game.Scenes.Play.Controls;
using Assets.Game.Tools;
using UnityEngine;

namespace Assets.Game.Scenes.Play.SubFrames
{
    public class PauseMenuFrame : FrameBase, ISlideBlockControl
    {
        public bool IsSlideBlocked
        {
            // Constant, so sliding stays blocked for as long as this frame is the one being asked.
            get { return true; }
        }

        public override void Activate()
        {
            GooglePlayAnalitics.ShowView(ViewType.Pause);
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

        public override void ButtonClick(GameObject buttonObject)
        {
            switch (buttonObject.name)
            {
                case "MenuButton":
                    {
                        // OpenMenuScene is handed to ShowPannel as a delegate rather than called
                        // here, so the loading panel decides when the scene changes.
                        ShowFrame<LoadingPanelFrame>().ShowPannel(SceneSelector.OpenMenuScene);
                    }
                    break;
                case "HintButton":
                    {
                        Cache.FromCache<CountScript>("HintButton/Count").Execute(() =>
                        {
                            FireEvent("Hint");
                            Hide();
                        });
                    }
                    break;
                case "RestartButton":
                    {
                        // When SelectedLevel is 16 or more, Replay goes through the RestartButton
                        // counter's Execute callback. At 15 or below it fires at once.
                        if (GamePrefs.Levels.SelectedLevel > 15)
                        {
                            Cache.FromCache<CountScript>("RestartButton/Count").Execute(() =>
                            {
                                // Fires Replay and then hides, in the same order as the free
                                // branch below.
                                FireEvent("Replay");
                                Hide();
                            });
                        }
                        else
                        {
                            FireEvent("Replay");
                            Hide();
                        }
                    }
                    break;
            }
        }
    }
}
