/*
 * Tutorial quest whose state lives in GamePrefs.Levels: SetTutorQuestComplete writes the flag,
 * IsCompleted reads it, and IsCreatable stops offering the quest once it is set.
 * PurposeQuestOfTheDay also waits for this flag.
 */
using Assets.Game.Quests.Base;
using Assets.Game.Quests.Contracts;
using Assets.Game.Quests.Enums;
using Assets.Game.Tools;

namespace Assets.Game.Quests
{
    public class TutorQuest : QuestBase
    {
        public override bool IsCompleted()
        {
            return GamePrefs.Levels.IsTutorQuestCompleted();
        }

        public override bool IsCreatable()
        {
            if(GamePrefs.Levels.IsTutorQuestCompleted())
            {
                return false;
            }

            return true;
        }

        public void SetTutorQuestComplete()
        {
            GamePrefs.Levels.SetTutorQuestCompleted();
        }

        public override void Initialize()
        {
            Rewards.Clear();
            Rewards.Add(new Reward(RewardType.Coins, 15));
            Rewards.Add(new Reward(RewardType.HealthPotion, 3));
            Rewards.Add(new Reward(RewardType.Undo, 15));
            Rewards.Add(new Reward(RewardType.Hint, 5));
        }
    }
}
