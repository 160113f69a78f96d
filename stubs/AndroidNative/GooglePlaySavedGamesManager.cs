// Stand-in for the Android native plug-in's Google Play saved games: snapshots are kept in
// memory, and the saved-games screen takes the player's pick from the host (PendingPick).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GooglePlaySavedGamesManager : SA_Singleton<GooglePlaySavedGamesManager>
{
    public const string NewSnapshotPick = "new";

    private static readonly List<GP_Snapshot> SavedSnapshots = new List<GP_Snapshot>();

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
        Debug.Log("Saved game snapshot " + name + ": " + description);
        ActionGameSaveResult?.Invoke(new GP_SpanshotLoadResult(true, null, snapshot));
    }
}
