// Stand-in for Stan's Android Native Google Play Games (connection and manager): nobody is signed in unless a test
// sets an account; achievements and scores answer from what the test set and keep what is submitted.
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.Extension.StansAssetsCommon;
using SdkStandIns;

public class GPAchievement
{
    public string id;
    public GPAchievementType type;
    public GPAchievementState state;
    public int currentSteps, totalSteps;
}

public class GPScore
{
    public string playerId;
    public long score;
    public int rank;
}

/// <summary>A leaderboard as loaded: only the signed-in player's score (null: none yet).</summary>
public class GPLeaderBoard
{
    public string id;
    public GPScore playerScore;
}

public class GooglePlayerTemplate
{
    public string playerId, name;
}

public class GooglePlayResult
{
    public GooglePlayResult(bool success) { isSuccess = success; }

    public bool isSuccess { get; private set; }
}

public class GooglePlayConnectionResult
{
    public bool IsSuccess;
}

public class GooglePlayConnection
{
    public static GPConnectionState State { get; private set; } = GPConnectionState.STATE_DISCONNECTED;

    public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

    /// <summary>
    /// No sign-in screen appears here. The connection succeeds after one step only when a test has
    /// set an account, while the plugin signs in through Google Play Games and may show its sign-in
    /// UI.
    /// </summary>
    public void Connect()
    {
        State = GPConnectionState.STATE_CONNECTING;
        Later.Run(() =>
        {
            var player = SA_Singleton<GooglePlayManager>.Instance.player = GooglePlayManager.Account;
            State = player != null ? GPConnectionState.STATE_CONNECTED : GPConnectionState.STATE_DISCONNECTED;
            ActionConnectionResultReceived?.Invoke(new GooglePlayConnectionResult { IsSuccess = player != null });
        });
    }
}

public class GooglePlayManager
{
    internal static GooglePlayerTemplate Account;

    /// <summary>Test hooks: the player's achievements, scores by leaderboard id, and the screens shown
    /// ("achievements", "leaderboards").</summary>
    public static readonly List<GPAchievement> Achievements = new List<GPAchievement>();
    public static readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
    public static readonly List<string> Shown = new List<string>();

    /// <summary>Test hook: the player who signs in on Connect (null: nobody).</summary>
    public static void SetAccount(string playerId, string name)
    {
        Account = playerId == null ? null : new GooglePlayerTemplate { playerId = playerId, name = name };
    }

    public GooglePlayerTemplate player;
    List<GPAchievement> loaded = new List<GPAchievement>();
    Dictionary<string, long> loadedScores = new Dictionary<string, long>();

    public static event Action<GooglePlayResult> ActionAchievementsLoaded, ActionAchievementUpdated, ActionScoreSubmited, ActionLeaderboardsLoaded;

    bool connected { get { return GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED; } }

    public void LoadAchievements()
    {
        Later.Run(() =>
        {
            if (connected) loaded = Achievements.ToList();
            ActionAchievementsLoaded?.Invoke(new GooglePlayResult(connected));
        });
    }

    public GPAchievement GetAchievement(string id) { return loaded.FirstOrDefault(a => a.id == id); }

    public void UnlockAchievementById(string id) { updateAchievement(id, a => a.state = GPAchievementState.STATE_UNLOCKED); }

    public void IncrementAchievementById(string id, int steps)
    {
        updateAchievement(id, a =>
        {
            a.currentSteps = Math.Min(a.currentSteps + steps, a.totalSteps);
            if (a.currentSteps == a.totalSteps) a.state = GPAchievementState.STATE_UNLOCKED;
        });
    }

    void updateAchievement(string id, Action<GPAchievement> update)
    {
        var achievement = connected ? Achievements.FirstOrDefault(a => a.id == id) : null;
        if (achievement != null) update(achievement);
        Later.Run(() => ActionAchievementUpdated?.Invoke(new GooglePlayResult(achievement != null)));
    }

    public void SubmitScoreById(string leaderboardId, long score)
    {
        bool ok = connected;
        if (ok) Scores[leaderboardId] = Math.Max(score, Scores.TryGetValue(leaderboardId, out var s) ? s : long.MinValue);
        Later.Run(() => ActionScoreSubmited?.Invoke(new GooglePlayResult(ok)));
    }

    public void LoadLeaderBoards()
    {
        Later.Run(() =>
        {
            if (connected) loadedScores = new Dictionary<string, long>(Scores);
            ActionLeaderboardsLoaded?.Invoke(new GooglePlayResult(connected));
        });
    }

    /// <summary>The loaded board; the player, the only one known here, ranks first.</summary>
    public GPLeaderBoard GetLeaderBoard(string id)
    {
        // The rank is always 1 here, because only the player's own score is kept. The plugin
        // reports the player's real place among all Google Play scores.
        return new GPLeaderBoard { id = id, playerScore = loadedScores.TryGetValue(id, out var s)
            ? new GPScore { playerId = player.playerId, score = s, rank = 1 } : null };
    }

    /// <summary>
    /// This only records the screen's name in Shown. The plugin opens the Google Play Games
    /// achievements screen.
    /// </summary>
    public void ShowAchievementsUI() { Shown.Add("achievements"); }
    public void ShowLeaderBoardsUI() { Shown.Add("leaderboards"); }
}
