using System;
using System.IO;
using System.Linq;
using Assets.Game.Controls;
using Assets.Game.Tools;
using UnityEngine;
using Xunit;

// The engine stand-in and the game keep static state (the scene, the frame stack, the prefs).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class TestGame
{
    /// <summary>
    /// An empty engine with prefs and saved games of its own in a new folder, in English, with no
    /// quests, no level selected or saved and no animations running.
    /// </summary>
    public static void Fresh(string name)
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory(name).FullName;
        GooglePlaySavedGamesManager.CloudPath = Application.persistentDataPath;
        EngineHost.Reset();
        FrameEventSystem.Animation.Dispose();
        // The board tests' clock runs ahead of the real one: the animations' last update is
        // forgotten, so the next test's clock is not held back by it.
        typeof(Assets.Game.Animation.AnimationComposite).GetField("_prevTime", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .SetValue(FrameEventSystem.Animation, DateTime.MinValue);
        GamePrefs.User.ChangeCurrentLanguage(SystemLanguage.English);
        Language.OnLanguageChanged();
        GamePrefs.Quest.Quests.Clear();
        GamePrefs.Levels.SelectedLevel = 0;
        GamePrefs.Levels.RemoveCurrentState(0, true);
    }

    /// <summary>
    /// Marks the first levels won with three stars.
    /// </summary>
    public static void Won(int count)
    {
        GamePrefs.Levels.SetLevels(Enumerable.Range(0, GamePrefs.Levels.LevelCount).Select(i => (byte)(i < count ? 3 : 0)).ToArray());
    }
}

/// <summary>
/// The game as the start joins it: example/'s scenes and player on the level map of a fresh
/// game, taking the player's commands.
/// </summary>
public class StartedGame
{
    public readonly StringWriter Output = new StringWriter();
    public Example.Player Player { get; private set; }

    public StartedGame(string name)
    {
        TestGame.Fresh(name);
        Start();
    }

    /// <summary>
    /// Starts the game again on the same prefs, read back from their file, as a player reopening
    /// it would; gives what the start printed.
    /// </summary>
    public string Restart()
    {
        var start = Output.GetStringBuilder().Length;
        Application.persistentDataPath = Application.persistentDataPath;
        EngineHost.Reset();
        FrameEventSystem.Animation.Dispose();
        Start();
        return Output.ToString().Substring(start);
    }

    private void Start()
    {
        Example.Scenes.Register();
        Player = new Example.Player(Output) { SettleSeconds = 0.7 };
        Player.Start();
    }

    /// <summary>
    /// Runs the commands, each of which must leave the game running, and gives what they printed.
    /// </summary>
    public string Run(params string[] lines)
    {
        var start = Output.GetStringBuilder().Length;
        foreach (var line in lines)
        {
            Assert.True(Player.Execute(line), line);
        }
        return Output.ToString().Substring(start);
    }
}
