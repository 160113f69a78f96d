/*
 * Plays the quest and cloud-save flows through scripted StartedGame runs and reads the results
 * back from GamePrefs. Counts takes Coins, HealthPotion, Undo and Hint in that order, so reward
 * deltas are compared by position. Quest<T> finds the single quest of a type and fails if there is
 * none or more than one. The cloud test moves one save between two game instances by handing the
 * first one's CloudPath to the second.
 */
using System.Linq;
using Assets.Game.Controls;
using Assets.Game.Quests;
using Assets.Game.Quests.Enums;
using Assets.Game.Scenes.Play.SubFrames;
using Assets.Game.Tools;
using Xunit;

public class QuestAndCloudTests
{
    private static readonly RewardType[] Counted = { RewardType.Coins, RewardType.HealthPotion, RewardType.Undo, RewardType.Hint };

    private static int[] Counts()
    {
        return Counted.Select(GamePrefs.User.GetValue).ToArray();
    }

    private static T Quest<T>()
    {
        return GamePrefs.Quest.Quests.OfType<T>().Single();
    }

    [Fact]
    public void TheTutorRewardTakenLandsInTheCountsAndTheLevelOfTheDayPlaysItsBonusLevel()
    {
        var game = new StartedGame("quest-rewards");
        var output = game.Run(
            "press StartPlayButton", "press PlayButton",
            "swipe 0x4 up", "swipe 1x4 up", "swipe 2x4 up", "swipe 3x1 left",
            "press EndTutorMenu/QuestsButton", "press RewardButton");
        Assert.Contains("QuestItem(Clone)/Description: COMPLETE TUTOR", output);
        var before = Counts();

        output = game.Run("press GetRewardButton");
        // Deltas follow Counted order: the tutor reward adds 15 coins, 3 health potions, 15 undos
        // and 5 hints.
        Assert.Equal(new[] { 15, 3, 15, 5 }, Counts().Zip(before, (after, was) => after - was));
        // The undo button shows the new undo count straight away.
        Assert.Contains("UndoButton/Count: " + (before[2] + 15), output);
        Assert.Contains("gone: QuestItem(Clone)/Description: COMPLETE TUTOR", output);

        // The level of the day's PLAY (the second execute button, after RATE US) starts bonus level 1000.
        output = game.Run("press ExecuteButton 2");
        // A row of the bonus board, printed once the level has started.
        Assert.Contains("  2..4..  6", output);
        output = game.Run(
            "swipe 3x3 left", "swipe 3x5 down", "swipe 2x5 down", "swipe 5x1 left", "swipe 3x2 left", "swipe 6x3 left",
            "swipe 4x3 down", "swipe 2x2 right", "swipe 4x4 left", "swipe 3x1 left", "swipe 5x0 down", "swipe 6x0 down");

        // Winning the bonus level returns to the quests frame, where that quest's reward is now
        // offered.
        Assert.IsType<QuestsFrame>(FrameBase.TopFrame);
        Assert.True(Quest<LevelOfTheDayQuest>().IsCompleted());
        Assert.Contains("RewardButton/TakeQuestReward: TAKE", output);
    }

    [Fact]
    public void RateUsAndFacebookLogInPostAndInviteCompleteTheirQuests()
    {
        var game = new StartedGame("quest-facebook");
        GamePrefs.Levels.SetTutorQuestCompleted();
        game.Run("press StartPlayButton", "press PlayButton", "press QuestsButton");

        // Execute buttons: RATE US, PLAY, LOG IN.
        var output = game.Run("press ExecuteButton 1");
        Assert.Contains("texts: RewardButton/TakeQuestReward: TAKE", output);
        Assert.True(Quest<RateUsQuest>().IsCompleted());

        // Logged in, its reward taken, the post and invite quests come.
        output = game.Run("press ExecuteButton 2", "press RewardButton 2", "press GetRewardButton");
        Assert.True(GamePrefs.Quest.IsFacebookRegistrated());
        Assert.Contains("QuestItem(Clone)/Description: INVITE 4 FRIENDS", output);

        // Execute buttons: PLAY, INVITE, POST.
        output = game.Run("press ExecuteButton 3", "invite Ann Bob", "press ExecuteButton 2");
        Assert.True(Quest<FaceBookWriteResultToWallQuest>().IsCompleted());
        Assert.Contains("QuestItem(Clone)/Description: INVITE 2 FRIENDS", output);
        // Inviting two names counts two invites, and the invite quest now asks for 2 friends
        // instead of 4.
        Assert.Equal(2, GamePrefs.User.GetFbInviteCount());
    }

    [Fact]
    public void ACloudSaveLoadedOnANewDeviceBringsBackTheLevelAndCoins()
    {
        var save = new StartedGame("cloud-save");
        // The first game's cloud path is kept so the second game, which starts on fresh prefs, can
        // read the same saves.
        var cloud = GooglePlaySavedGamesManager.CloudPath;
        // Progress as the map leaves it after three levels won: level 4 selected.
        TestGame.Won(3);
        GamePrefs.Levels.SetSelectedLevel(3);
        GamePrefs.User.SetReward(RewardType.Coins, 40);
        save.Run("press SettingsButton", "pick new", "press SaveButton");

        // A new device: fresh prefs, the same cloud.
        var load = new StartedGame("cloud-load");
        GooglePlaySavedGamesManager.CloudPath = cloud;
        // Listing the snapshots shows the saved level, LEVEL: 4.
        var output = load.Run("press SettingsButton", "pick");
        Assert.Contains("(LEVEL: 4))", output);
        // The only snapshot the first game saved is picked by name.
        output = load.Run("pick " + GooglePlaySavedGamesManager.Snapshots.Single().Name, "press SaveButton", "back", "press StartPlayButton", "press PlayButton");

        Assert.Equal(40, GamePrefs.User.GetValue(RewardType.Coins));
        // The stars at index 2, level 3, came across with the save.
        Assert.Equal(3, GamePrefs.Levels.GetStars(2));
        Assert.Contains("BottomMenu/Level: LEVEL: 4", output);
    }
}
