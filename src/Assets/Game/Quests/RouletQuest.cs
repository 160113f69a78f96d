/*
 * Quest to win a given reward type on the wheel. Initialize uses a Random seeded by Index to pick
 * the target from WinRewards and to set the quest's own rewards. OnRouletRewarded marks
 * completion, and the flag stays set once set. The target index and the flag are saved, and the
 * quest can come back 72 hours after the previous completion.
 */
using System;
using Assets.Game.Controls;
using Assets.Game.Quests.Base;
using Assets.Game.Quests.Contracts;
using Assets.Game.Quests.Enums;
using Assets.Game.Tools;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets.Game.Quests
{
    public class RouletQuest : QuestBase
    {
        /// <summary>
        /// Index into WinRewards chosen in Initialize, from 0 to 3.
        /// </summary>
        private ObscuredInt _rewardIndex;
        private ObscuredBool _isRewarded;

        /// <summary>
        /// Prizes the quest can ask for; this order fixes what each _rewardIndex means for
        /// GetDescription.
        /// </summary>
        private static RewardType[] WinRewards = 
        {
            RewardType.Coins,
            RewardType.Undo,
            RewardType.Hint,
            RewardType.HealthPotion
        };

        public override bool IsExecutable
        {
            get
            {
                return true;
            }
        }

        public void OnRouletRewarded(RewardType type)
        {
            // Once the quest is rewarded, later spins cannot clear the flag.
            if(_isRewarded)
            {
                return;
            }

            _isRewarded = (int)type == (int)_rewardIndex;
        }

        public override void Execute()
        {
            Debug.Log("Вызвать рулетку");
        }

        public override string GetDescription()
        {
            return Language.Instance.WinInTheWheel(WinRewards[(int)_rewardIndex]);
        }

        public override string GetExecuteLabel()
        {
            return Language.Instance.Play;
        }

        public override bool IsCreatable()
        {
            if((DateTime.Now - PrevCompletedDate).TotalHours < 72)
            {
                return false;
            }
            return true;
        }

        public override void Serialize(Assets.Game.Contracts.SaveProperties properties)
        {
            base.Serialize(properties);

            properties.SetValue("_rewardIndex", (int)_rewardIndex);
            properties.SetValue("_isRewarded", (bool)_isRewarded);
        }

        public override QuestBase Deserialize(Assets.Game.Contracts.SaveProperties properties)
        {
            base.Deserialize(properties);

            _rewardIndex = properties.GetValue<int>("_rewardIndex");
            _isRewarded = properties.GetValue<bool>("_isRewarded");

            return this;
        }

        public override bool IsCompleted()
        {
            return _isRewarded;
        }

        public override void Initialize()
        {
            Rewards.Clear();

            // Seeded by Index, so the same Index yields the same target and reward amounts.
            var random = new System.Random((int)Index);
            _isRewarded = false;
            _rewardIndex = random.Next(0, WinRewards.Length);
            // The Coins and Undo rewards are each 3 to 5 and are drawn after the target index, so
            // the order of draws fixes their values.
            Rewards.Add(new Reward(RewardType.Coins, random.Next(3, 6)));
            Rewards.Add(new Reward(RewardType.Undo, random.Next(3, 6)));
            Rewards.Add(new Reward(RewardType.Hint, 1));
        }
    }
}
