/*
 * Quest to three-star every level in a block of 15, with Index choosing the block. Completion is
 * worked out again from the saved level ratings on each check rather than tracked. GetObjectives
 * names the tothem that the block's first level belongs to. Only _levelFrom is saved; the block
 * size comes from the field initializer.
 */
using System;
using Assets.Game.Enums;
using Assets.Game.Quests.Base;
using Assets.Game.Quests.Contracts;
using Assets.Game.Quests.Enums;
using Assets.Game.Tools;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets.Game.Quests
{
    public class RangeLevelCompleteQuest : QuestBase
    {
        /// <summary>
        /// First level of the block, Index * 15.
        /// </summary>
        private ObscuredInt _levelFrom;
        private ObscuredInt _count = 15;

        public override string GetObjectives()
        {
            return Language.Instance.TranslateTothemType(TothemTypeStatics.FromLevelIndex((int)_levelFrom));
        }

        public override void Serialize(Assets.Game.Contracts.SaveProperties properties)
        {
            base.Serialize(properties);
            properties.SetValue("_levelFrom", (int)_levelFrom);
        }

        public override QuestBase Deserialize(Assets.Game.Contracts.SaveProperties properties)
        {
            base.Deserialize(properties);
            _levelFrom = properties.GetValue<int>("_levelFrom");
            return this;
        }

        public void OnLevelEnded()
        {
        }

        public override bool IsCreatable()
        {
            // Indexes 0 to 15 allow 16 blocks, covering levels 0 to 239.
            return (int)Index < 16;
        }

        public override bool IsCompleted()
        {
            // Equality with 15 means every level in the block has a rating of 3.
            return CalculateThreeRatedLevels() == (int)_count;
        }

        public override void Initialize()
        {
            Rewards.Clear();

            // Index 2 gives levels 30 to 44.
            _levelFrom = (int)Index * 15;
            Rewards.Add(new Reward(RewardType.Undo, 10));
            Rewards.Add(new Reward(RewardType.Coins, 10));
            Rewards.Add(new Reward(RewardType.Hint, 2));
        }

        private int CalculateThreeRatedLevels()
        {
            var levels = GamePrefs.Levels.GetLevels();
            var result = 0;
            // Scans _count levels starting at _levelFrom and counts ratings of exactly 3.
            for (int i = (int)_levelFrom; i < (int)_levelFrom + (int)_count; i++)
            {
                if(levels[i] == 3)
                {
                    result += 1;
                }
            }
            return result;
        }
    }
}
