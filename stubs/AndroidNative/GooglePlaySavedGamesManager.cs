// Stand-in for the Android native plug-in's Google Play saved games: snapshots are kept in
// {CloudPath}/Snapshots.txt, a line a snapshot, and the saved-games screen takes the player's
// pick from the host (PendingPick).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class GooglePlaySavedGamesManager : SA_Singleton<GooglePlaySavedGamesManager>
{
    public const string NewSnapshotPick = "new";

    private static List<GP_Snapshot> _savedSnapshots;
    private static string _cloudPath;

    public static event Action ActionNewGameSaveRequest;
    public static event Action<GP_SpanshotLoadResult> ActionGameSaveLoaded;
    public static event Action<GP_SpanshotLoadResult> ActionGameSaveResult;
    public static event Action<GooglePlayResult> ActionAvailableGameSavesLoaded;

    // Host extra: what the player picks on the next saved-games screen: NewSnapshotPick, a
    // snapshot name, or null to close the screen without a pick.
    public static string PendingPick;

    public static IReadOnlyList<GP_Snapshot> Snapshots
    {
        get { return SavedSnapshots; }
    }

    // Host extra: the folder of the cloud's snapshots, by default $GAME_CLOUD_PATH or the temp
    // folder's game-cloud.
    public static string CloudPath
    {
        get
        {
            if (_cloudPath == null)
            {
                _cloudPath = Application.HostFolder("GAME_CLOUD_PATH", "game-cloud");
            }
            return _cloudPath;
        }
        set
        {
            _cloudPath = value;
            _savedSnapshots = null;
        }
    }

    private static string CloudFile
    {
        get { return Path.Combine(CloudPath, "Snapshots.txt"); }
    }

    // Name, description, played time, last change (ticks) and data, each escaped, tab-separated.
    private static List<GP_Snapshot> SavedSnapshots
    {
        get
        {
            if (_savedSnapshots == null)
            {
                _savedSnapshots = (File.Exists(CloudFile) ? File.ReadAllLines(CloudFile) : new string[0])
                    .Select(line => line.Split('\t').Select(Uri.UnescapeDataString).ToArray())
                    .Select(p => new GP_Snapshot { Name = p[0], Description = p[1], PlayedTime = long.Parse(p[2]), LastModified = new DateTime(long.Parse(p[3])), stringData = p[4] })
                    .ToList();
            }
            return _savedSnapshots;
        }
    }

    public List<GP_Snapshot> AvailableGameSaves { get; private set; } = new List<GP_Snapshot>();

    public void LoadAvailableSavedGames()
    {
        if (!GooglePlayConnection.IsConnected)
        {
            ActionAvailableGameSavesLoaded?.Invoke(new GooglePlayResult(false, "Not connected"));
            return;
        }

        AvailableGameSaves = SavedSnapshots.OrderByDescending(s => s.LastModified).ToList();
        ActionAvailableGameSavesLoaded?.Invoke(new GooglePlayResult(true, null));
    }

    public void ShowSavedGamesUI(string title, int maxNumberOfSavedGamesToShow)
    {
        var shown = SavedSnapshots.OrderByDescending(s => s.LastModified).Take(Math.Max(0, maxNumberOfSavedGamesToShow)).ToList();
        Debug.Log("Saved games screen \"" + title + "\": " + string.Join(", ", shown.Select(s => s.Name + " (" + s.Description + ")")));

        var pick = PendingPick;
        if (string.IsNullOrEmpty(pick))
        {
            Debug.Log("Saved games screen closed without a pick");
            return;
        }

        if (pick == NewSnapshotPick)
        {
            ActionNewGameSaveRequest?.Invoke();
            return;
        }

        var snapshot = shown.FirstOrDefault(s => s.Name == pick);
        if (snapshot == null)
        {
            ActionGameSaveLoaded?.Invoke(new GP_SpanshotLoadResult(false, "No snapshot named " + pick + " on the screen", null));
            return;
        }

        ActionGameSaveLoaded?.Invoke(new GP_SpanshotLoadResult(true, null, snapshot));
    }

    // A snapshot with the same name is replaced, as an update of that save.
    public void CreateNewSnapshot(string name, string description, Texture2D coverImage, string stringData, long playedTime)
    {
        if (!GooglePlayConnection.IsConnected)
        {
            ActionGameSaveResult?.Invoke(new GP_SpanshotLoadResult(false, "Not connected", null));
            return;
        }

        var snapshot = new GP_Snapshot
        {
            Name = name,
            Description = description,
            CoverImage = coverImage,
            PlayedTime = playedTime,
            LastModified = DateTime.Now,
            stringData = stringData
        };

        SavedSnapshots.RemoveAll(s => s.Name == name);
        SavedSnapshots.Add(snapshot);
        Directory.CreateDirectory(CloudPath);
        File.WriteAllLines(CloudFile, SavedSnapshots.Select(s => string.Join("\t", new[] { s.Name, s.Description, s.PlayedTime.ToString(), s.LastModified.Ticks.ToString(), s.stringData }.Select(Uri.EscapeDataString))));
        Debug.Log("Saved game snapshot " + name + ": " + description);
        ActionGameSaveResult?.Invoke(new GP_SpanshotLoadResult(true, null, snapshot));
    }
}
