using System;
using System.IO;
using System.Text.RegularExpressions;
using Assets.Game.Controls;
using Assets.Game.Quests.Enums;
using Assets.Game.Scenes.Play;
using Assets.Game.Tools;
using ChartboostSDK;
using CodeStage.AntiCheat.ObscuredTypes;
using Xunit;

/// <summary>
/// The shops, the store and the outside services (Google Play, ads, notifications, analytics) as
/// the player meets them in the started game; the stand-ins log through Debug to standard error,
/// which each test reads.
/// </summary>
public class ServicesTests : IDisposable
{
    private readonly TextWriter _error = Console.Error;
    private readonly StringWriter _log = new StringWriter();

    public ServicesTests()
    {
        Console.SetError(_log);
    }

    public void Dispose()
    {
        Console.SetError(_error);
    }

    /// <summary>
    /// A fresh game on the level map, its tutorial level won, so level 2 (index 1) can be played.
    /// </summary>
    private static StartedGame TutorialWon(string name)
    {
        var game = new StartedGame(name);
        TestGame.Won(1);
        return game;
    }

    [Fact]
    public void RewardShopSellsUndoForCoinsAndRefusesAnOfferPastTheCoins()
    {
        var game = TutorialWon("reward-shop");
        GamePrefs.User.SetReward(RewardType.Coins, 10);

        // With no undo left, undoing a move opens the shop for undo.
        var output = game.Run("press Level 2", "press PlayButton", "swipe 3x3 right", "press UndoButton", "press Buy1Button");
        Assert.Contains("frames: GameFrame > RewardShopFrame", output);
        Assert.Contains("Buy1Button is not interactable", output);
        Assert.Equal(0, GamePrefs.User.GetValue(RewardType.Undo));

        output = game.Run("press Buy0Button");
        Assert.IsType<GameFrame>(FrameBase.TopFrame);
        Assert.Equal(5, GamePrefs.User.GetValue(RewardType.Undo));
        Assert.Equal(5, GamePrefs.User.GetValue(RewardType.Coins));
        Assert.Contains("UndoButton/Count: 5", output);
    }

    [Fact]
    public void StoreGrantsNothingUnpaidAndTheCoinPackOnceTheStoreAnswersBought()
    {
        var game = new StartedGame("store");
        var output = game.Run("press StoreButton", "press BuyCoinsButton");
        Assert.Contains("BuyCoinsButton/Description: 100 COINS", output);
        Assert.Equal(0, GamePrefs.User.GetValue(RewardType.Coins));

        AndroidBilling.instance.MarkPurchased("buy100coins");
        output = game.Run("press BuyCoinsButton");
        Assert.Equal(100, GamePrefs.User.GetValue(RewardType.Coins));
        // The store moves on to the next pack, which is not paid.
        Assert.Contains("BuyCoinsButton/Description: 150 COINS", output);
    }

    [Fact]
    public void AchievementsAndLeaderboardsReportTheStarsAndCoinsReached()
    {
        var game = new StartedGame("google-play");
        // The first tothem's four stages, levels 0 to 59, all won with three stars, and 500 coins.
        TestGame.Won(60);
        GamePrefs.User.SetReward(RewardType.Coins, 500);

        game.Run("press AchivmentsButton", "press StarsButton", "press CoinsButton");
        var log = _log.ToString();
        Assert.Matches("Google Play achievements: .*YOUR_TOTHEM1_ACHIEVEMENT_ID", log);
        Assert.Matches("Google Play achievements: .*YOUR_RICH_ACHIEVEMENT_ID", log);
        Assert.DoesNotMatch("Google Play achievements: .*YOUR_TOTHEM2_ACHIEVEMENT_ID", log);
        Assert.Contains("score 180 submitted to YOUR_STARS_LEADERBOARD_ID", log);
        Assert.Contains("leaderboard YOUR_STARS_LEADERBOARD_ID: best score", log);
        Assert.Contains("score 500 submitted to YOUR_COINS_LEADERBOARD_ID", log);
        Assert.Contains("leaderboard YOUR_COINS_LEADERBOARD_ID: best score", log);
    }

    [Fact]
    public void InterstitialWaitsItsIntervalTheReminderIsScheduledAndAnalyticsTellTheLevel()
    {
        var game = TutorialWon("ads");
        // The level map schedules the reminder a day ahead.
        var reminder = Regex.Match(_log.ToString(), "Notification \\d+ at (.*): " + Regex.Escape(Language.Instance.InviteTitle));
        Assert.True(reminder.Success, _log.ToString());
        Assert.InRange(DateTime.Parse(reminder.Groups[1].Value), DateTime.Now.AddDays(1).AddMinutes(-1), DateTime.Now.AddDays(1));

        GamePrefs.User.SetReward(RewardType.Hint, 1);
        Action lastAdAnHourAgo = () => ObscuredPrefs.SetLong("PrevAdsShowTime", DateTime.Now.AddHours(-1).Ticks);
        lastAdAnHourAgo();
        int shown = Chartboost.InterstitialsShown;

        // Entering the play scene shows one; a restart within the interval shows none.
        game.Run("press Level 2", "press PlayButton");
        Assert.Equal(shown + 1, Chartboost.InterstitialsShown);
        game.Run("press PauseButton", "press HintButton");
        Assert.Contains("Analytics: Event 1/Hint/", _log.ToString());
        game.Run("press PauseButton", "press RestartButton");
        Assert.Equal(shown + 1, Chartboost.InterstitialsShown);

        // Once the interval has passed, the next restart shows one.
        lastAdAnHourAgo();
        game.Run("press PauseButton", "press RestartButton");
        Assert.Equal(shown + 2, Chartboost.InterstitialsShown);
    }
}
