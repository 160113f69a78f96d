/*
 * Quest that opens the game's store page so the player can leave a review. Execute tries the
 * market: scheme first and falls back to the web store page if that throws. After a successful
 * open, PayForQuest stores the quest's Index in ObscuredPrefs and refreshes the quests frame.
 * IsCompleted compares that stored Index with the current one, so a new rate quest with a
 * different Index starts uncompleted. The quest comes back 120 hours after the previous
 * completion.
 */
using System;
using Assets.Game.Controls;
using Assets.Game.Quests.Base;
using Assets.Game.Quests.Contracts;
using Assets.Game.Quests.Enums;
using Assets.Game.Scenes.Play.SubFrames;
using Assets.Game.Tools;
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets.Game.Quests
{
    public class RateUsQuest : QuestBase
    {
        public override bool IsExecutable
        {
            get
            {
                return true;
            }
        }

        public override string GetDescription()
        {
            return Language.Instance.WriteReviewLabel;
        }

        public override string GetExecuteLabel()
        {
            return Language.Instance.RateUsLabel;
        }

        public override void Execute()
        {
            try
            {
                // PayForQuest runs only if opening the URL did not throw; it records completion
                // without checking that a review was written.
                Application.OpenURL("market://details?id=com.weltelin.juicyblast");
                PayForQuest();
            }
            catch
            {
                // Fallback to the web page; if this throws as well, the error is swallowed and
                // nothing is recorded.
                try
                {
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.weltelin.juicyblast");
                    PayForQuest();
                }
                catch
                {
                }
            }
        }

        private void PayForQuest()
        {
            ObscuredPrefs.SetInt("RateUsIndex", (int)Index);
            ObscuredPrefs.Save();
            FrameBase.FireEvent(QuestsFrame.QuestRefreshLabel);
        }

        public override bool IsCreatable()
        {
            if ((DateTime.Now - PrevCompletedDate).TotalHours < 120)
            {
                return false;
            }
            return true;
        }

        public override bool IsCompleted()
        {
            // -1 is the default when no rate quest has been paid yet, so no Index matches.
            return ObscuredPrefs.GetInt("RateUsIndex", -1) == (int)Index;
        }

        public override void Initialize()
        {
            Rewards.Clear();
            Rewards.Add(new Reward(RewardType.Coins, 10));
            Rewards.Add(new Reward(RewardType.Hint, 3));
            Rewards.Add(new Reward(RewardType.HealthPotion, 2));
        }
    }
}
