/*
 * Plays the started game through the player's commands and checks the frames it prints and the
 * prefs it changes. The tests cover the help frame, where the road opens after wins, locked levels
 * and tothems, settings that outlast a restart, the hearts frame and its potion, and the menu
 * wheel and world pages. Each test builds a StartedGame, which resets the engine and prefs, and
 * reads the text each Run returns. TestGame.Won marks levels as won before the checks that depend
 * on progress.
 */
using System;
using System.Linq;
using Assets.Game.Controls;
using Assets.Game.Quests.Enums;
using Assets.Game.Scenes.Intro;
using Assets.Game.Scenes.LevelMap;
using Assets.Game.Scenes.Play;
using Assets.Game.Scenes.Play.SubFrames;
using Assets.Game.Tools;
using UnityEngine;
using Xunit;

public class RoadAndMenuTests
{
    /// <summary>
    /// Lets time pass, a quarter second a command, until the top frame's button shows.
    /// </summary>
    private static void WaitForButton(StartedGame game, string name)
    {
        // TopFrame is read on each call, so a frame pushed between waits is seen.
        Func<bool> shown = () => FrameBase.TopFrame.transform.Find(name).gameObject.activeSelf;
        // The loop waits at most 40 times, which is ten seconds of game time, before the assertion
        // fails with the button's name.
        for (int i = 0; i < 40 && !shown(); i++)
        {
            game.Run("wait 0.25");
        }
        Assert.True(shown(), name);
    }

    [Fact]
    public void RoadOpensAtTheCurrentTothemsLevelsAndHelpOpensAndCloses()
    {
        var game = new StartedGame("road");
        var output = game.Run("press TutorButton");
        // The frame stack prints bottom to top, joined by " > ".
        Assert.Contains("frames: IntroFrame > HelpFrame", output);
        Assert.Contains("HelpFrame/HelpFrameHeader: INSTRUCTION", output);
        output = game.Run("press HelpFrame/BackButton");
        Assert.Contains("frames: IntroFrame", output);
        Assert.IsType<IntroFrame>(FrameBase.TopFrame);

        // Levels 1 to 17 won: the first one left, 18, lies under the second tothem (16 to 30).
        TestGame.Won(17);
        // Restart reads the prefs back from their file. Its output is split into trimmed lines, so
        // each label must match a whole line, double space included.
        var lines = game.Restart().Split('\n').Select(line => line.Trim()).ToList();
        Assert.Contains("Level/LevelDescription: LEVEL  16", lines);
        Assert.Contains("Level/LevelDescription: LEVEL  30", lines);
        Assert.DoesNotContain("Level/LevelDescription: LEVEL  15", lines);
        // SelectedLevel is zero-based: Won(17) marks indices 0 to 16, so index 17, level 18, is
        // the first not won.
        Assert.Equal(17, GamePrefs.Levels.SelectedLevel);
        // The road is scrolled up by one tothem's step.
        Assert.Equal(-139f, FrameBase.GetFrameFromStack<IntroFrame>().Road.content.anchoredPosition.y, 3);
    }

    [Fact]
    public void LockedLevelAndTothemAreRefusedAndAWonLevelIsPickedAndPlayed()
    {
        var game = new StartedGame("pick");
        // Levels 1 to 5, indices 0 to 4, are won.
        TestGame.Won(5);

        game.Run("press Level 9");
        // Level 9 is locked, so the selection stays at index 0, where Fresh left it.
        Assert.Equal(0, GamePrefs.Levels.SelectedLevel);
        Assert.Contains("no change", game.Run("press Tothem 2"));

        // Level 3 is won, so it is selected as index 2.
        game.Run("press Level 3");
        Assert.Equal(2, GamePrefs.Levels.SelectedLevel);
        var output = game.Run("press PlayButton");
        Assert.IsType<GameFrame>(FrameBase.TopFrame);
        // The bottom menu shows the one-based number.
        Assert.Contains("BottomMenu/Level: LEVEL: 3", output);
    }

    [Fact]
    public void SettingsVolumeIsKeptAfterARestartAndTheLanguageSwitchRelabelsTheScreen()
    {
        var game = new StartedGame("settings");
        // The slider is set to 0.3 before the language switch, and the relabelled screen is
        // printed after it.
        var output = game.Run("press SettingsButton", "slide SoundSlider 0.3", "press LangButton");
        Assert.Contains("SettingsFrame/SettingsLabel: НАСТРОЙКИ", output);
        Assert.Contains("StoreButton/StoreLabel: МАГАЗИН", output);
        Assert.Contains("LangButton/Text: ЯЗЫК: РУС", output);

        // The volume is checked after a restart, so it must have been stored in the prefs and not
        // only held by the running game.
        game.Restart();
        // The audio object's second source plays the sounds.
        Assert.Equal(0.3f, GameObject.Find("Audio").GetComponents<AudioSource>()[1].volume, 3);
    }

    [Fact]
    public void HeartsFrameOpensAtNoHeartsAndAPotionRefillsThem()
    {
        var game = new StartedGame("hearts");
        // Appending the negative maximum leaves no hearts.
        GamePrefs.User.AppendValue(RewardType.Hearts, -GamePrefs.User.GetMaxHearts());
        GamePrefs.User.SetReward(RewardType.HealthPotion, 1);

        // With no hearts, Play opens the hearts frame over the game frame.
        var output = game.Run("press PlayButton");
        Assert.IsType<HeartsFrame>(FrameBase.TopFrame);
        Assert.Contains("frames: GameFrame > HeartsFrame", output);
        Assert.Contains("Heart/Time: 19:", output);

        // The potion closes the frame, restores three hearts and is used up.
        output = game.Run("press HealtPotionButton");
        Assert.Contains("frames: GameFrame", output);
        Assert.IsType<GameFrame>(FrameBase.TopFrame);
        Assert.Equal(3, GamePrefs.User.GetValue(RewardType.Hearts));
        Assert.Equal(0, GamePrefs.User.GetValue(RewardType.HealthPotion));
    }

    [Fact]
    public void MenuWheelSpinsAndStopsAndALevelIsPlayedFromAWorldsPage()
    {
        var game = new StartedGame("menu");
        game.Run("press PlayButton", "press BottomMenu/MenuButton");
        Assert.IsType<WheelFrame>(FrameBase.TopFrame);

        // Stop shows once the wheel is at full speed; Turn and Back come back once it stands.
        game.Run("press TurnButton");
        WaitForButton(game, "StopButton");
        game.Run("press StopButton");
        WaitForButton(game, "TurnButton");
        Assert.True(FrameBase.TopFrame.transform.Find("BackButton").gameObject.activeSelf);

        // The combined output holds the first page's range from opening the world and the second
        // page's range after RightPage.
        var output = game.Run("press WheelFrame/BackButton", "press LevelsButton", "press WorldButton_1", "press RightPage");
        Assert.Contains("frames: WorldsFrame", output);
        Assert.Contains("LevelsFrame/LevelDescription: 01 - 16", output);
        Assert.Contains("LevelsFrame/LevelDescription: 17 - 32", output);

        // A swipe to the left turns back a page.
        foreach (var x in new[] { 400f, 250f, 100f })
        {
            // The button is held at 400 and 250 and released at 100, a 300-unit drag to the left
            // spread over three 0.05 s frames.
            Input.SetMouse(new Vector2(x, 400), x > 100);
            EngineHost.RunFrame(0.05f);
        }
        Assert.Contains("LevelsFrame/LevelDescription: 01 - 16", game.Run("show"));
        game.Run("press RightPage");

        // The second button on the 17 to 32 page is level 18, index 17.
        output = game.Run("press LevelButton 2");
        Assert.IsType<GameFrame>(FrameBase.TopFrame);
        Assert.Contains("BottomMenu/Level: LEVEL: 18", output);
        Assert.Equal(17, GamePrefs.Levels.SelectedLevel);
    }
}
