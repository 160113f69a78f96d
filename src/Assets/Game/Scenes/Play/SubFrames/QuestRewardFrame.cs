/*
 * Shows a quest's rewards and lets the player claim them. SetQuest must run before GetRewardButton
 * is clicked, because the click calls TakeReward on the stored quest and then hides the frame.
 */
using Assets.Game.Controls;
using Assets.Game.Quests.Base;
using Assets.Game.Quests.Contracts;
using Assets.Game.Scenes.Play.Controls;
using UnityEngine;

namespace Assets.Game.Scenes.Play.SubFrames
{
    public class QuestRewardFrame : FrameBase
    {
        private QuestBase _quest;
        private RewardList _rewardList;

        public override void ButtonClick(GameObject buttonObject)
        {
            switch (buttonObject.name)
            {
                case "GetRewardButton":
                    // Claims the rewards of the quest last passed to SetQuest.
                    _quest.TakeReward();
                    Hide();
                    break;
            }
        }

        public void SetQuest(QuestBase quest)
        {
            _quest = quest;
            SetRewards(_quest.Rewards);
        }

        private void SetRewards(System.Collections.Generic.List<Reward> rewards)
        {
            // The RewardList child is looked up once and then reused on later calls.
            if (_rewardList == null)
            {
                _rewardList = gameObject.transform.FindChild("Reward").GetComponent<RewardList>();
            }
            _rewardList.RefreshRewards(rewards);
        }
    }
}
