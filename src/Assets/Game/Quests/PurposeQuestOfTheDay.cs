/*
 * Daily goal quest. Initialize derives a goal type (coins, levels or stars) and a target from a
 * Random seeded with Index, so the same Index yields the same goal. OnPurposeChanged adds progress
 * only for events of the matching type and reports whether it applied. GetObjectives shows current
 * count, target and the localized goal name. The three counters are saved and restored, and the
 * quest is offered once the tutorial quest is done and 10 hours have passed since the previous
 * completion.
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
    public class PurposeQuestOfTheDay : QuestBase
    {
        /// <summary>
        /// Holds a QuestPurposeType as an int so it fits ObscuredInt and the save properties.
        /// </summary>
        private ObscuredInt _purposeIndex;
        private ObscuredInt _purposeCount;
        private ObscuredInt _currentCount;

        public bool OnPurposeChanged(QuestPurposeType type, int count)
        {
            // Returns false for other goal types, so the caller can tell whether this quest took
            // the event.
            if ((int)_purposeIndex != (int)type)
            {
                return false;
            }

            _currentCount = (int)_currentCount + count;
            return true;
        }

        public override string GetObjectives()
        {
            // Joins the current count, the localized From word, the target and the goal name,
            // separated by spaces.
            return string.Concat(_currentCount, " ", Language.Instance.From, " ", _purposeCount, " ", Language.Instance.GetObjectives((QuestPurposeType)(int)_purposeIndex));
        }

        public override bool IsCreatable()
        {
            if (!GamePrefs.Levels.IsTutorQuestCompleted())
            {
                return false;
            }
            if ((DateTime.Now - PrevCompletedDate).TotalHours < 10)
            {
                return false;
            }
            return true;
        }

        public override void Serialize(Assets.Game.Contracts.SaveProperties properties)
        {
            base.Serialize(properties);

            properties.SetValue("_purposeIndex", (int)_purposeIndex);
            properties.SetValue("_purposeCount", (int)_purposeCount);
            properties.SetValue("_currentCount", (int)_currentCount);
        }

        public override QuestBase Deserialize(Assets.Game.Contracts.SaveProperties properties)
        {
            base.Deserialize(properties);

            _purposeIndex = properties.GetValue<int>("_purposeIndex");
            _purposeCount = properties.GetValue<int>("_purposeCount");
            _currentCount = properties.GetValue<int>("_currentCount");

            return this;
        }

        public override bool IsCompleted()
        {
            return (int)_currentCount >= (int)_purposeCount;
        }

        public override void Initialize()
        {
            Rewards.Clear();

            // Seeding with Index makes the goal reproducible: running Initialize again for the
            // same Index picks the same type and factor.
            var random = new System.Random((int)Index);
            // The upper bound of Next is exclusive, so Max itself is never chosen.
            var type = (QuestPurposeType)random.Next(0, (int)QuestPurposeType.Max);
            // factor is 3, 4 or 5.
            var factor = random.Next(3, 6);
            var count = 0;
            switch (type)
            {
                case QuestPurposeType.Coins:
                    count = factor;
                    break;
                case QuestPurposeType.Levels:
                    count = factor;
                    break;
                case QuestPurposeType.Stars:
                    // The stars target is three times the factor, e.g. factor 4 needs 12 stars;
                    // coins and levels use the factor directly.
                    count = factor * 3;
                    break;
                // Any other enum value below Max throws NotSupportedException.
                default: throw new NotSupportedException();
            }

            // The coin reward equals the factor, whatever the goal type.
            Rewards.Add(new Reward(RewardType.Coins, factor));
            _purposeIndex = (int)type;
            _purposeCount = count;
            _currentCount = 0;
        }
    }
}
