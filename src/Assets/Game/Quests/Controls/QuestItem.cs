using Assets.Game.Behaviours;
using Assets.Game.Controls;
using Assets.Game.Quests.Base;
using Assets.Game.Scenes.Play.Controls;
using Assets.Game.Scenes.Play.SubFrames;
using Assets.Game.Tools;

namespace Assets.Game.Quests.Controls
{
    /// <summary>
    /// One row of the quest list: description, objectives, rewards, and either the execute
    /// button (executable, not yet completed) or the reward button (completed). QuestsFrame has
    /// no ButtonClick of its own, so the row wires its buttons itself.
    /// </summary>
    public class QuestItem : CachedBehaviour
    {
        private QuestBase _quest;

        public void RefreshQuest(QuestBase quest)
        {
            _quest = quest;
            Cache.FromText("Description").text = quest.GetDescription();
            Cache.FromText("Objectives").text = quest.GetObjectives();
            Cache.FromCache<RewardList>("Rewards").RefreshRewards(quest.Rewards);

            var isCompleted = quest.IsCompleted();
            var executeButton = Cache.FromButton("ExecuteButton");
            executeButton.gameObject.SetActive(quest.IsExecutable && !isCompleted);
            Cache.FromText("ExecuteButton/Text").text = quest.GetExecuteLabel();
            executeButton.onClick.AddListener(() => _quest.Execute());

            var rewardButton = Cache.FromButton("RewardButton");
            rewardButton.gameObject.SetActive(isCompleted);
            Cache.FromText("RewardButton/TakeQuestReward").text = Language.Instance.TakeQuestReward;
            rewardButton.onClick.AddListener(() => FrameBase.ShowFrame<QuestRewardFrame>().SetQuest(_quest));
        }
    }
}
