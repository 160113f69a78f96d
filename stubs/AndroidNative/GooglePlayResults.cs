// Stand-in for the Android native plug-in's Google Play result types: the outcome of a games
// call, a saved-games snapshot and the snapshot and leaderboard results.
using System;
using UnityEngine;

public class GooglePlayResult
{
    public GooglePlayResult(bool isSuccess, string message)
    {
        this.isSuccess = isSuccess;
        this.message = message;
    }

    public bool isSuccess { get; private set; }

    public string message { get; private set; }
}

public class GP_Snapshot
{
    public string Name;
    public string Description;
    public Texture2D CoverImage;
    public long PlayedTime;
    public DateTime LastModified;
    public string stringData;
}

public class GP_SpanshotLoadResult : GooglePlayResult
{
    public GP_SpanshotLoadResult(bool isSuccess, string message, GP_Snapshot snapshot)
        : base(isSuccess, message)
    {
        Snapshot = snapshot;
    }

    public GP_Snapshot Snapshot { get; private set; }
}

public class GP_GamesResult : GooglePlayResult
{
    public GP_GamesResult(bool isSuccess, string message, string leaderboardId)
        : base(isSuccess, message)
    {
        this.leaderboardId = leaderboardId;
    }

    public string leaderboardId { get; private set; }
}
