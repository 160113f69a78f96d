/*
 * Checks that quests survive storage. A completed-quest quest written to prefs and read back keeps
 * its class, state, index, date, objectives and rewards, and so it does after a cloud save is
 * turned into text and parsed again. A second test takes a level-of-the-day reward and checks the
 * coins, the saved empty record and the quest's return once its wait has passed. Find and
 * AssertSameQuest compare quests only through their shown properties.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Assets.Game.Contracts;
using Assets.Game.Quests;
using Assets.Game.Quests.Base;
using Assets.Game.Quests.Enums;
using Assets.Game.Tools;
using UnityEngine;
using Xunit;

public class QuestsTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own prefs folder and an
    /// empty quest list.
    /// </summary>
    public QuestsTests()
    {
        TestGame.Fresh("quests");
    }

    [Fact]
    public void QuestRoundTripsThroughPrefsAndCloudSaveAsItsOwnClass()
    {
        // The cast fails unless CreateFromType yields the concrete class for the type.
        var quest = (QuestCompleteQuest)GamePrefs.Quest.CreateFromType(QuestType.QuestCompleted);
        // Index, state, date and progress are set away from their defaults, so the round trip has
        // something to lose.
        quest.Index = 1;
        quest.Initialize();
        quest.State = QuestState.Accepted;
        quest.PrevCompletedDate = new DateTime(2020, 1, 2, 3, 4, 5);
        quest.OnQuestCompleted(2);
        GamePrefs.Quest.Save(quest);

        var read = GamePrefs.Quest.Read(QuestType.QuestCompleted);
        AssertSameQuest(quest, read);

        var cloud = new CloudSaveInfo();
        // The tutor quest goes first, so the list order and each entry's class are checked
        // together.
        cloud.Quests.Add(GamePrefs.Quest.CreateFromType(QuestType.Tutor));
        cloud.Quests.Add(read);
        var properties = new SaveProperties();
        cloud.Serialize(properties);
        var text = new StringBuilder();
        properties.WriteValuesToString(text);
        // The properties are written to text and parsed into a new CloudSaveInfo, so only what the
        // text form keeps is compared.
        var back = new CloudSaveInfo().Deserialize(SaveProperties.ReadValuesFromString(new StringReader(text.ToString())));

        Assert.IsType<TutorQuest>(back.Quests[0]);
        AssertSameQuest(quest, back.Quests[1]);
    }

    [Fact]
    public void TakeRewardGrantsRewardsAndTheQuestComesBackOnlyAfterItsWait()
    {
        GamePrefs.Quest.LoadOrCreateQuests();
        var quest = Find<LevelOfTheDayQuest>();
        // Completing a bonus level completes the level-of-the-day quest and makes its reward
        // available.
        GamePrefs.Quest.OnBonusLevelCompleted();
        Assert.True(GamePrefs.Quest.HasRewardedQuests);

        quest.TakeReward();

        // Coins start at zero, so this is the quest's reward alone.
        Assert.Equal(5, GamePrefs.User.GetValue(RewardType.Coins));
        Assert.False(GamePrefs.Quest.HasRewardedQuests);
        Assert.Null(Find<LevelOfTheDayQuest>());
        // The quest just rewarded now counts toward the completed-quest quest.
        Assert.Equal("1 FROM 3 QUESTS", Find<QuestCompleteQuest>().GetObjectives());
        var saved = GamePrefs.Quest.Read(QuestType.LevelOfTheDay);
        // The saved record stays, emptied, with its index moved on to 1.
        Assert.Equal(QuestState.Empty, saved.State);
        Assert.Equal(1, (int)saved.Index);

        // Three hours later the next level of the day is offered.
        saved.PrevCompletedDate = DateTime.Now.AddHours(-3.1);
        // 3.1 hours back puts the last completion past the three-hour wait.
        GamePrefs.Quest.Save(saved);
        GamePrefs.Quest.LoadOrCreateQuests();
        var next = Find<LevelOfTheDayQuest>();
        Assert.Equal(QuestState.Accepted, next.State);
        Assert.Equal(1, (int)next.Index);
        Assert.False(next.IsCompleted());
    }

    private static T Find<T>() where T : QuestBase
    {
        // Gives null when no quest of that class is in the list.
        return GamePrefs.Quest.Quests.OfType<T>().FirstOrDefault();
    }

    private static void AssertSameQuest(QuestBase expected, QuestBase actual)
    {
        // xUnit's IsType needs the exact class, not a subclass.
        Assert.IsType(expected.GetType(), actual);
        Assert.Equal(expected.Type, actual.Type);
        Assert.Equal(expected.State, actual.State);
        Assert.Equal((int)expected.Index, (int)actual.Index);
        Assert.Equal(expected.PrevCompletedDate, actual.PrevCompletedDate);
        Assert.Equal(expected.GetObjectives(), actual.GetObjectives());
        Assert.Equal(Rewards(expected), Rewards(actual));
    }

    private static string Rewards(QuestBase quest)
    {
        // Rewards are flattened into one string such as "Coinsx5", so type, count and order are
        // compared at once.
        return string.Join(",", quest.Rewards.Select(p => p.Type + "x" + (int)p.Count));
    }
}
