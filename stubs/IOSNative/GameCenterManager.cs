// Stand-in for Stan's iOS Native Game Center: nobody is signed in unless a test sets an account; players, scores and
// achievements answer from what the test set and keep what is reported.
using System;
using System.Collections.Generic;
using System.Linq;
using SdkStandIns;
using UnityEngine;

public class GK_Player
{
    public string Id, DisplayName, Alias;
    public Texture2D SmallPhoto;

    public event Action<ISN_Result> OnPlayerPhotoLoaded;

    /// <summary>
    /// Here success only reflects a photo a test preset; the plugin downloads the player's photo
    /// from Game Center.
    /// </summary>
    public void LoadPhoto(GK_PhotoSize size)
    {
        Later.Run(() => OnPlayerPhotoLoaded?.Invoke(new ISN_Result(SmallPhoto != null)));
    }
}

public class GK_Score
{
    public string LeaderboardId, PlayerId;
    public long LongScore;
    public int Rank;
}

public class GK_ScoreCollection
{
    public readonly Dictionary<int, GK_Score> AllTimeScores = new Dictionary<int, GK_Score>();
}

public class GK_Leaderboard
{
    public string Id;
    public readonly GK_ScoreCollection GlobalCollection = new GK_ScoreCollection();
}

public class GK_LeaderboardResult : ISN_Result
{
    public GK_LeaderboardResult(GK_Leaderboard leaderboard, bool success) : base(success) { Leaderboard = leaderboard; }

    public GK_Leaderboard Leaderboard { get; private set; }
}

public class GK_AchievementTemplate
{
    public string Id { get; set; }
    public float Progress;
}

public static class GameCenterManager
{
    static readonly Dictionary<string, GK_Leaderboard> leaderboards = new Dictionary<string, GK_Leaderboard>();
    static string account;

    /// <summary>Test hooks: known players by id, scores (leaderboard → player → score), achievement progress
    /// (id → percent), and the native screens shown ("achievements", "leaderboards", "leaderboard:id").</summary>
    public static readonly Dictionary<string, GK_Player> Players = new Dictionary<string, GK_Player>();
    public static readonly Dictionary<string, Dictionary<string, long>> Scores = new Dictionary<string, Dictionary<string, long>>();
    public static readonly Dictionary<string, float> AchievementProgress = new Dictionary<string, float>();
    public static readonly List<string> Shown = new List<string>();

    /// <summary>Test hook: the player who signs in on Init (null: nobody).</summary>
    public static void SetAccount(string playerId, string alias)
    {
        account = playerId;
        if (playerId != null) Players[playerId] = new GK_Player { Id = playerId, Alias = alias, DisplayName = alias };
    }

    public static event Action<ISN_Result> OnAuthFinished, OnAchievementsLoaded, OnAchievementsProgress, OnScoresListLoaded, OnScoreSubmitted;
    public static event Action<GK_LeaderboardResult> OnLeadrboardInfoLoaded;

    public static bool IsInitialized { get; private set; }
    public static bool IsPlayerAuthenticated { get { return Player != null; } }
    public static GK_Player Player { get; private set; }
    public static List<GK_AchievementTemplate> Achievements { get; private set; } = new List<GK_AchievementTemplate>();

    public static void Init()
    {
        Later.Run(() =>
        {
            IsInitialized = true;
            Player = account == null ? null : Players[account];
            OnAuthFinished?.Invoke(new ISN_Result(IsPlayerAuthenticated));
        }, () =>
        {
            if (!IsPlayerAuthenticated) return;
            Achievements = IOSNativeSettings.Instance.Achievements.Select(a => new GK_AchievementTemplate
                { Id = a.Id, Progress = AchievementProgress.TryGetValue(a.Id, out var p) ? p : 0f }).ToList();
            OnAchievementsLoaded?.Invoke(new ISN_Result(true));
        });
    }

    public static GK_Player GetPlayerById(string id) { return id != null && Players.TryGetValue(id, out var p) ? p : null; }

    /// <summary>
    /// Progress is stored in this process instead of being sent to Game Center as the plugin does,
    /// and a lower percent never replaces a higher one.
    /// </summary>
    public static void SubmitAchievement(float percent, string achievementId)
    {
        bool ok = IsPlayerAuthenticated;
        if (ok) AchievementProgress[achievementId] = Math.Max(percent, AchievementProgress.TryGetValue(achievementId, out var p) ? p : 0f);
        Later.Run(() => OnAchievementsProgress?.Invoke(new ISN_Result(ok)));
    }

    public static void ReportScore(long score, string leaderboardId)
    {
        bool ok = IsPlayerAuthenticated;
        if (ok)
        {
            var board = scores(leaderboardId);
            board[Player.Id] = Math.Max(score, board.TryGetValue(Player.Id, out var s) ? s : long.MinValue);
        }
        Later.Run(() => OnScoreSubmitted?.Invoke(new ISN_Result(ok)));
    }

    public static GK_Leaderboard GetLeaderboard(string id)
    {
        if (!leaderboards.TryGetValue(id, out var board)) leaderboards[id] = board = new GK_Leaderboard { Id = id };
        return board;
    }

    public static void LoadLeaderboardInfo(string leaderboardId)
    {
        Later.Run(() => OnLeadrboardInfoLoaded?.Invoke(new GK_LeaderboardResult(load(leaderboardId), IsPlayerAuthenticated)));
    }

    /// <summary>
    /// The range, time span and collection arguments are ignored: every stored score is ranked into
    /// the all-time global collection, unlike the plugin, which loads only the requested slice.
    /// </summary>
    public static void LoadScore(string leaderboardId, int from, int count, GK_TimeSpan timeSpan, GK_CollectionType collection)
    {
        Later.Run(() =>
        {
            load(leaderboardId);
            OnScoresListLoaded?.Invoke(new ISN_Result(IsPlayerAuthenticated));
        });
    }

    /// <summary>Ranks the leaderboard's scores (1 = best) into its all-time collection.</summary>
    static GK_Leaderboard load(string leaderboardId)
    {
        var board = GetLeaderboard(leaderboardId);
        board.GlobalCollection.AllTimeScores.Clear();
        int rank = 0;
        foreach (var s in scores(leaderboardId).OrderByDescending(s => s.Value))
            board.GlobalCollection.AllTimeScores[++rank] = new GK_Score { LeaderboardId = leaderboardId, PlayerId = s.Key, LongScore = s.Value, Rank = rank };
        return board;
    }

    static Dictionary<string, long> scores(string leaderboardId)
    {
        if (!Scores.TryGetValue(leaderboardId, out var board)) Scores[leaderboardId] = board = new Dictionary<string, long>();
        return board;
    }

    /// <summary>
    /// These only record the screen's name for tests; the plugin opens the native Game Center
    /// screens.
    /// </summary>
    public static void ShowAchievements() { Shown.Add("achievements"); }
    public static void ShowLeaderboards() { Shown.Add("leaderboards"); }
    public static void ShowLeaderboard(string id) { Shown.Add("leaderboard:" + id); }
}
