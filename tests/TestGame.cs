using System.IO;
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
    /// quests and no animations running.
    /// </summary>
    public static void Fresh(string name)
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory(name).FullName;
        GooglePlaySavedGamesManager.CloudPath = Application.persistentDataPath;
        EngineHost.Reset();
        FrameEventSystem.Animation.Dispose();
        GamePrefs.User.ChangeCurrentLanguage(SystemLanguage.English);
        Language.OnLanguageChanged();
        GamePrefs.Quest.Quests.Clear();
    }
}
