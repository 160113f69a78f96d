/*
 * Quest to finish a bonus level chosen by the quest's Index. Execute gets that level from
 * WorldHelper, hides the quests panel on the GameFrame in the frame stack and starts the level.
 * OnBonusLevelCompleted later sets the completion flag, which Serialize saves. A new quest of this
 * kind can be created 3 hours after the previous completion.
 */
using System;
using Assets.Game.Quests.Base;
using Assets.Game.Quests.Contracts;
using Assets.Game.Quests.Enums;
using Assets.Game.Scenes.Play;
using Assets.Game.Tools;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets.Game.Quests
{
    public class LevelOfTheDayQuest : QuestBase
    {
        /// <summary>
        /// Completion flag, reset to false by Initialize and saved under "_isBonusLevelCompleted".
        /// </summary>
        private ObscuredBool _isBonusLevelCompleted;

        public override bool IsExecutable
        {
            get
            {
                return true;
            }
        }

        public void OnBonusLevelCompleted()
        {
            _isBonusLevelCompleted = true;
        }

        public override string GetExecuteLabel()
        {
            return Language.Instance.Play;
        }

        public override bool IsCreatable()
        {
            // Cooldown of 3 hours since PrevCompletedDate.
            if ((DateTime.Now - PrevCompletedDate).TotalHours < 3)
            {
                return false;
            }
            return true;
        }

        public override void Serialize(Assets.Game.Contracts.SaveProperties properties)
        {
            base.Serialize(properties);
            properties.SetValue("_isBonusLevelCompleted", (bool)_isBonusLevelCompleted);
        }

        public override QuestBase Deserialize(Assets.Game.Contracts.SaveProperties properties)
        {
            base.Deserialize(properties);
            _isBonusLevelCompleted = properties.GetValue<bool>("_isBonusLevelCompleted");
            return this;
        }

        public override bool IsCompleted()
        {
            return _isBonusLevelCompleted;
        }

        public override void Execute()
        {
            // Index selects which bonus level is launched.
            var level = WorldHelper.GetBonusLevel((int)Index);
            // Needs a GameFrame on the frame stack; the quests panel is hidden before the level
            // starts.
            var game = Game.Controls.FrameBase.GetFrameFromStack<GameFrame>();
            game.HideQuests();
            game.StartCustomLevel(level, true, false);
        }

        public override void Initialize()
        {
            _isBonusLevelCompleted = false;
            Rewards.Clear();
            Rewards.Add(new Reward(RewardType.Coins, 5));
        }
    }
}
