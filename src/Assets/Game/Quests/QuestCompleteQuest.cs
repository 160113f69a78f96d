/*
 * Meta-quest that counts completions of other quests. The target grows with Index,
 * OnQuestCompleted adds to the progress counter, and GetObjectives shows progress as current of
 * target. Both counters are saved and restored, and IsCreatable always allows the quest.
 */
using System;
using Assets.Game.Quests.Base;
using Assets.Game.Quests.Contracts;
using Assets.Game.Quests.Enums;
using Assets.Game.Tools;
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets.Game.Quests
{
    public class QuestCompleteQuest : QuestBase
    {
        private ObscuredInt _questCount;
        /// <summary>
        /// Progress counter, compared with _questCount in IsCompleted.
        /// </summary>
        private ObscuredInt _currentQuestCount;

        public void OnQuestCompleted(int questCompletedCount)
        {
            // Adds the reported amount, so one call can credit several completions.
            _currentQuestCount = (int)_currentQuestCount + questCompletedCount;
        }

        public override string GetObjectives()
        {
            return string.Concat(_currentQuestCount, " ", Language.Instance.From, " ", _questCount, " " , Language.Instance.Quests);
        }

        public override bool IsCreatable()
        {
            return true;
        }

        public override void Serialize(Assets.Game.Contracts.SaveProperties properties)
        {
            base.Serialize(properties);

            properties.SetValue("_questCount", (int)_questCount);
            properties.SetValue("_currentQuestCount", (int)_currentQuestCount);
        }

        public override QuestBase Deserialize(Assets.Game.Contracts.SaveProperties properties)
        {
            base.Deserialize(properties);

            _questCount = properties.GetValue<int>("_questCount");
            _currentQuestCount = properties.GetValue<int>("_currentQuestCount");

            return this;
        }

        public override bool IsCompleted()
        {
            return (int)_currentQuestCount >= (int)_questCount;
        }

        public override void Initialize()
        {
            Rewards.Clear();
            Rewards.Add(new Reward(RewardType.Hint, 1));
            Rewards.Add(new Reward(RewardType.Undo, 3));

            // Index 0 needs 3 quests, Index 1 needs 5 and Index 4 needs 11.
            _questCount = ((int)Index + 1) * 2 + 1;
            _currentQuestCount = 0;

            // The coin reward follows the target but is capped at 9: Index 1 gives 5 coins and
            // Index 4 gives 9.
            Rewards.Add(new Reward(RewardType.Coins, Math.Min((int)_questCount,9)));
        }
    }
}
