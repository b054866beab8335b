// Stand-in for Stan's Assets Ultimate Mobile game services (UM_GameServiceManager): a local player, scores and
// achievement progress kept in memory; the leaderboard and achievement "UI" print them.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum UM_ConnectionState { UNDEFINED, CONNECTING, CONNECTED, DISCONNECTED }

public class UM_LeaderboardResult : SA.Common.Models.Result
{
    public UM_LeaderboardResult(bool succeeded) : base(succeeded) { }
}

public class UM_GameServiceManager : SA.Common.Pattern.Singleton<UM_GameServiceManager>
{
    public static event Action OnPlayerConnected;
    public static event Action<UM_LeaderboardResult> ActionScoreSubmitted;

    [NonSerialized] UM_ConnectionState state = UM_ConnectionState.UNDEFINED;
    [NonSerialized] readonly Dictionary<string, long> scores = new Dictionary<string, long>();
    [NonSerialized] readonly Dictionary<string, float> achievements = new Dictionary<string, float>();

    public UM_ConnectionState ConnectionSate { get { return state; } }

    /// <summary>Best submitted score per leaderboard id.</summary>
    public IReadOnlyDictionary<string, long> Scores { get { return scores; } }

    /// <summary>Achievement progress in percent (100 = unlocked) per achievement id.</summary>
    public IReadOnlyDictionary<string, float> Achievements { get { return achievements; } }

    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void Init()
    {
        EngineHooks.Reset += () => { OnPlayerConnected = null; ActionScoreSubmitted = null; };
    }

    public void Connect()
    {
        if (state == UM_ConnectionState.CONNECTED || state == UM_ConnectionState.CONNECTING) return;
        state = UM_ConnectionState.CONNECTING;
        Debug.Log("GameServices: connecting");
        // Sign-in here always succeeds on a later frame, while the real service can fail or be
        // cancelled by the player.
        StandIns.NextFrame.Run(() =>
        {
            if (this == null) return;
            state = UM_ConnectionState.CONNECTED;
            Debug.Log("GameServices: local player connected");
            OnPlayerConnected?.Invoke();
        });
    }

    public void SubmitScore(string leaderboardId, long score)
    {
        bool connected = state == UM_ConnectionState.CONNECTED;
        if (connected && (!scores.TryGetValue(leaderboardId, out long best) || score > best))
            scores[leaderboardId] = score;
        Debug.Log("GameServices: score " + score + " submitted to " + leaderboardId + (connected ? "" : " (not connected, ignored)"));
        StandIns.NextFrame.Run(() => ActionScoreSubmitted?.Invoke(new UM_LeaderboardResult(connected)));
    }

    public void IncrementAchievement(string achievementId, float percentages)
    {
        if (!IsConnectedFor("increment " + achievementId)) return;
        achievements.TryGetValue(achievementId, out float progress);
        progress = Mathf.Min(100f, progress + percentages);
        achievements[achievementId] = progress;
        Debug.Log("GameServices: achievement " + achievementId + " at " + progress + "%");
    }

    public void UnlockAchievement(string achievementId)
    {
        if (!IsConnectedFor("unlock " + achievementId)) return;
        achievements[achievementId] = 100f;
        Debug.Log("GameServices: achievement " + achievementId + " unlocked");
    }

    public void ResetAchievements()
    {
        if (!IsConnectedFor("reset achievements")) return;
        achievements.Clear();
        Debug.Log("GameServices: achievements reset");
    }

    public void ShowLeaderBoardsUI()
    {
        Debug.Log("GameServices: leaderboards (" + scores.Count + ")");
        foreach (var pair in scores)
            Debug.Log("  " + pair.Key + ": " + pair.Value);
    }

    public void ShowAchievementsUI()
    {
        Debug.Log("GameServices: achievements (" + achievements.Count + ")");
        foreach (var pair in achievements)
            Debug.Log("  " + pair.Key + ": " + pair.Value + "%");
    }

    bool IsConnectedFor(string what)
    {
        if (state == UM_ConnectionState.CONNECTED) return true;
        Debug.Log("GameServices: " + what + " ignored, not connected");
        return false;
    }
}
