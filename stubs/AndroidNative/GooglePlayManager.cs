// Stand-in for the Android native plug-in's Google Play games manager: achievements and
// leaderboard scores are kept in memory (a board keeps the best score); the UIs only log.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Unlocks and best scores live in static collections only as long as the process runs, unlike
/// Google Play, which keeps them on its servers for the player.
/// </summary>
public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
    private static readonly HashSet<string> Unlocked = new HashSet<string>();
    private static readonly Dictionary<string, long> BestScores = new Dictionary<string, long>();

    public static event Action<GP_GamesResult> ActionScoreSubmited;

    public void UnlockAchievementById(string achievementId)
    {
        if (!GooglePlayConnection.IsConnected)
        {
            Debug.LogWarning("Google Play: not connected, achievement " + achievementId + " not unlocked");
            return;
        }

        if (Unlocked.Add(achievementId))
        {
            Debug.Log("Google Play: achievement unlocked " + achievementId);
        }
    }

    public void showAchievementsUI()
    {
        Debug.Log("Google Play achievements: " + (Unlocked.Count == 0 ? "none unlocked" : string.Join(", ", Unlocked)));
    }

    public void submitScoreById(string leaderboardId, long score)
    {
        if (!GooglePlayConnection.IsConnected)
        {
            ActionScoreSubmited?.Invoke(new GP_GamesResult(false, "Not connected", leaderboardId));
            return;
        }

        long best;
        if (!BestScores.TryGetValue(leaderboardId, out best) || score > best)
        {
            BestScores[leaderboardId] = score;
        }

        Debug.Log("Google Play: score " + score + " submitted to " + leaderboardId);
        ActionScoreSubmited?.Invoke(new GP_GamesResult(true, null, leaderboardId));
    }

    public void ShowLeaderBoardById(string leaderboardId)
    {
        long best;
        Debug.Log("Google Play leaderboard " + leaderboardId + ": " + (BestScores.TryGetValue(leaderboardId, out best) ? "best score " + best : "no score"));
    }
}
