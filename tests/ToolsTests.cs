using System;
using System.Collections.Generic;
using System.IO;
using Assets.Game.Controls;
using Assets.Game.Enums;
using Assets.Game.Quests.Enums;
using Assets.Game.Tools;
using ChartboostSDK;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class ToolsTests
{
    private class EventLog : FrameBase
    {
        public readonly List<string> Events = new List<string>();

        public override void OnEvent(string eventName)
        {
            Events.Add(eventName);
        }
    }

    public ToolsTests()
    {
        TestGame.Fresh("tools");
    }

    [Fact]
    public void PurchaseIsRefusedUnpaidAndGrantedOnceWhenTheStoreAnswersBought()
    {
        var log = new GameObject("Log").AddComponent<EventLog>();
        log.Show();
        PurchaseHelper.OpenStore();
        PurchaseHelper.Purchase(PurchaseType.buy100coins);
        Assert.Equal(new[] { "PurchaseConnected" }, log.Events);
        Assert.Equal(0, GamePrefs.User.GetValue(RewardType.Coins));
        Assert.False(PurchaseHelper.IsPurchased(PurchaseType.buy100coins));

        AndroidBilling.instance.MarkPurchased("buy100coins");
        PurchaseHelper.Purchase(PurchaseType.buy100coins);
        PurchaseHelper.Purchase(PurchaseType.buy100coins);
        Assert.True(PurchaseHelper.IsPurchased(PurchaseType.buy100coins));
        Assert.Equal(100, GamePrefs.User.GetValue(RewardType.Coins));
        Assert.Equal(new[] { "PurchaseConnected", "Purchased", "Purchased" }, log.Events);
    }

    [Fact]
    public void InterstitialShowsAtMostOncePerIntervalAndNeverOnceAdsAreDisabled()
    {
        int shown = Chartboost.InterstitialsShown;
        AdHelper.ShowInterstetial();
        Assert.Equal(shown, Chartboost.InterstitialsShown);

        ObscuredPrefs.SetLong("PrevAdsShowTime", DateTime.Now.AddHours(-1).Ticks);
        AdHelper.ShowInterstetial();
        AdHelper.ShowInterstetial();
        Assert.Equal(shown + 1, Chartboost.InterstitialsShown);

        ObscuredPrefs.SetLong("PrevAdsShowTime", DateTime.Now.AddHours(-1).Ticks);
        GamePrefs.User.CheckPurchase(PurchaseType.disableads);
        AdHelper.ShowInterstetial();
        Assert.Equal(shown + 1, Chartboost.InterstitialsShown);
    }

    [Fact]
    public void VolumesAreKeptInThePrefsAndAppliedAfterARestart()
    {
        AudioHelper.ChangeSound(0.25f);
        AudioHelper.ChangeMusic(0.5f);

        var path = Application.persistentDataPath;
        EngineHost.Reset();
        Application.persistentDataPath = path;
        AudioHelper.PlayMusic();

        var sources = GameObject.Find("Audio").GetComponents<AudioSource>();
        Assert.Equal(0.5f, sources[0].volume);
        Assert.True(sources[0].isPlaying);
        Assert.Equal(0.25f, sources[1].volume);
        Assert.Equal(0.25f, AudioHelper.SoundVolume);
        Assert.Equal(0.5f, AudioHelper.MusicVolume);
    }

    [Fact]
    public void ExecAuthLogsInBeforeTheActionAndLaterRunsItAtOnce()
    {
        int logins = 0;
        SPFacebook.instance.OnAuthCompleteAction += result => logins++;
        var loggedInAtAction = new List<bool>();

        FbHelper.ExecAuth(() => loggedInAtAction.Add(SPFacebook.instance.IsLoggedIn));
        Assert.True(SPFacebook.instance.IsInited);
        Assert.Equal(new[] { true }, loggedInAtAction);
        Assert.Equal(1, logins);

        FbHelper.ExecAuth(() => loggedInAtAction.Add(SPFacebook.instance.IsLoggedIn));
        Assert.Equal(new[] { true, true }, loggedInAtAction);
        Assert.Equal(1, logins);
    }

    [Theory]
    [InlineData(14, TothemType.Tothem1Bronze)]
    [InlineData(15, TothemType.Tothem1Silver)]
    [InlineData(239, TothemType.Tothem4Emerald)]
    [InlineData(240, TothemType.Castle)]
    public void FromLevelIndexGivesTheTothemHoldingTheLevel(int levelIndex, TothemType tothem)
    {
        Assert.Equal(tothem, TothemTypeStatics.FromLevelIndex(levelIndex));
    }
}
