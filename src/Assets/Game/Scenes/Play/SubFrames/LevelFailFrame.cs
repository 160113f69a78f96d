/*
 * Level-failed dialog. SetLevelInfo picks either the replay button or the back-to-quest button,
 * fills in the description, and opens HeartsFrame on top when the player has no hearts left. Most
 * buttons fire an event to the play scene (QuestEnd, Hint, Replay) and then hide the dialog; the
 * others switch scenes.
 */
using Assets.Game.Controls;
using Assets.Game.Quests.Enums;
using Assets.Game.Scenes.Play.Contracts;
using Assets.Game.Scenes.Play.Controls;
using Assets.Game.Tools;
using UnityEngine;

namespace Assets.Game.Scenes.Play.SubFrames
{
    public class LevelFailFrame : FrameBase
    {
        public override void OnEvent(string eventName)
        {
            switch (eventName)
            {
                case "BackButton":
                    SceneSelector.OpenMenuScene();
                    break;
            }
        }

        public void SetLevelInfo(LevelInfo level, bool isQuest)
        {
            // Exactly one of the two buttons stays active, chosen by isQuest.
            Cache.FromTransform("ReplayButton").gameObject.SetActive(!isQuest);
            Cache.FromTransform("BackToQuestButton").gameObject.SetActive(isQuest);

            if (isQuest)
            {
                Cache.FromText("Description").text = Language.Instance.BonusLevelLose;
            }
            else
            {
                // LevelIndex is zero-based: index 4 is shown as level 5.
                Cache.FromText("Description").text = string.Format(Language.Instance.LevelLose, level.LevelIndex + 1);
            }
            // Only a count of exactly zero opens the hearts frame. This runs after the text is
            // set, so the fail dialog is already filled in underneath.
            if (GamePrefs.User.GetValue(RewardType.Hearts) == 0)
            {
                ShowFrame<HeartsFrame>();
            }
        }

        public override void ButtonClick(GameObject buttonObject)
        {
            switch (buttonObject.name)
            {
                case "BackToQuestButton":
                    FireEvent("QuestEnd");
                    Hide();
                    break;

                case "LevelsButton":
                    SceneSelector.OpenLevelMapScene();
                    break;

                case "HintButton":
                    {
                        // Hint is fired and the dialog hidden only through the callback passed to
                        // CountScript.Execute.
                        Cache.FromCache<CountScript>("HintButton/Count").Execute(() =>
                        {
                            FireEvent("Hint");
                            Hide();
                        });
                    }
                    break;

                case "ReplayButton":
                    FireEvent("Replay");
                    Hide();
                    break;
            }
        }
    }
}
