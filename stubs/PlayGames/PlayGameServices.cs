// Stand-in for Prime31 Play Game Services: a local sign-in, best scores per leaderboard and unlocked achievements, kept in memory.
using System.Collections.Generic;
using UnityEngine;

public static class PlayGameServices
{
    const string LocalPlayerId = "local_player";

    static bool signedIn;
    static readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
    static readonly List<string> achievements = new List<string>();

    static PlayGameServices()
    {
        Engine.WorldReset += () =>
        {
            signedIn = false;
            bestScores.Clear();
            achievements.Clear();
        };
    }

    public static bool isSignedIn()
    {
        return signedIn;
    }

    public static void enableDebugLog(bool shouldEnable)
    {
        // Nothing native to log here.
    }

    public static void setAchievementToastSettings(GPGToastPlacement placement, int offset)
    {
        // No toasts are drawn here.
    }

    /// <summary>
    /// Signs in at once with no sign-in screen and raises the success event before returning, where
    /// the real service answers later.
    /// </summary>
    public static void authenticate()
    {
        signedIn = true;
        Debug.Log("PlayGameServices: signed in as " + LocalPlayerId);
        GPGManager.RaiseAuthenticationSucceeded(LocalPlayerId);
    }

    public static void submitScore(string leaderboardId, long score, string tag)
    {
        if (!signedIn)
        {
            GPGManager.RaiseSubmitScoreFailed(leaderboardId, "not signed in");
            return;
        }
        long best;
        if (!bestScores.TryGetValue(leaderboardId, out best) || score > best)
        {
            best = score;
            bestScores[leaderboardId] = best;
        }
        Dictionary<string, object> report = new Dictionary<string, object>();
        report["leaderboardId"] = leaderboardId;
        report["score"] = score;
        report["bestScore"] = best;
        GPGManager.RaiseSubmitScoreSucceeded(leaderboardId, report);
    }

    public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
    {
        if (!signedIn)
        {
            Debug.Log("PlayGameServices.unlockAchievement " + achievementId + ": not signed in");
            return;
        }
        if (!achievements.Contains(achievementId)) achievements.Add(achievementId);
    }

    /// <summary>
    /// Only logs the stored best scores; no leaderboard screen opens as it does with the real
    /// service.
    /// </summary>
    public static void showLeaderboards()
    {
        Debug.Log("Leaderboards (" + bestScores.Count + "):");
        foreach (KeyValuePair<string, long> entry in bestScores)
        {
            Debug.Log("  " + entry.Key + ": " + entry.Value);
        }
    }

    public static void showAchievements()
    {
        Debug.Log("Achievements unlocked (" + achievements.Count + "):");
        foreach (string id in achievements)
        {
            Debug.Log("  " + id);
        }
    }
}
