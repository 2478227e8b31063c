// Stand-in for the Amazon GameCircle Unity plugin (AGS*, GameCircleSocial): nobody is signed in unless a test sets an
// account; leaderboards, scores, friends and achievements answer from what the test set and keep what is submitted.
using System;
using System.Collections.Generic;
using System.Linq;
using SdkStandIns;
using UnityEngine;

public class GameCircleManager : MonoBehaviour { }

public class AGSPlayer { public string playerId, alias; }
public class AGSSocialUser { public AGSPlayer player; }
public class AGSLeaderboard { public string id; }
public class AGSAchievement { public string id; public float progress; }
public class AGSScore { public int rank; public long scoreValue; public AGSPlayer player; }

public class AGSRequestResponse
{
    public string error;

    public bool IsError() { return !string.IsNullOrEmpty(error); }
}

public class AGSRequestPlayerResponse : AGSRequestResponse { public AGSPlayer player; }
public class AGSUpdateAchievementResponse : AGSRequestResponse { }
public class AGSRequestAchievementsResponse : AGSRequestResponse { public List<AGSAchievement> achievements; }
public class AGSRequestLeaderboardsResponse : AGSRequestResponse { public List<AGSLeaderboard> leaderboards; }
public class AGSRequestScoresResponse : AGSRequestResponse { public string leaderboardId; public List<AGSScore> scores; }
public class AGSSubmitScoreResponse : AGSRequestResponse { public string leaderboardId; }

public class AGSRequestScoreForPlayerResponse : AGSRequestResponse
{
    public int rank, userData;
    public long score;
    public string playerId;
}

public static class AGSClient
{
    /// <summary>
    /// This is never raised in this stub; sign-in failures arrive as an error string in each
    /// response instead. The plugin raises it when the service is not ready.
    /// </summary>
    public static event Action<string> ServiceNotReadyEvent;
}

public static class AGSPlayerClient
{
    public static event Action<AGSRequestPlayerResponse> RequestLocalPlayerCompleted;
}

public class AGSSocialLocalUser
{
    public static AGSPlayer currentPlayer;
    public static List<AGSSocialUser> friendList = new List<AGSSocialUser>();
}

public class GameCircleSocial
{
    static GameCircleSocial instance;
    internal static AGSPlayer account;

    public static GameCircleSocial Instance { get { return instance ??= new GameCircleSocial(); } }

    /// <summary>Test hooks: the account's friends, the game's leaderboard ids, scores (leaderboard → player → score),
    /// the game's achievements with their progress (id → percent) and the overlays shown ("achievements", "leaderboards").</summary>
    public static readonly List<AGSPlayer> Friends = new List<AGSPlayer>();
    public static readonly List<string> Leaderboards = new List<string>();
    public static readonly Dictionary<string, Dictionary<string, long>> Scores = new Dictionary<string, Dictionary<string, long>>();
    public static readonly Dictionary<string, float> AchievementProgress = new Dictionary<string, float>();
    public static readonly List<string> Shown = new List<string>();

    /// <summary>Test hook: the player who signs in (null: nobody).</summary>
    public static void SetAccount(string playerId, string alias)
    {
        account = playerId == null ? null : new AGSPlayer { playerId = playerId, alias = alias };
    }

    public readonly AGSSocialLocalUser localUser = new AGSSocialLocalUser();

    public void Authenticate(AGSSocialLocalUser user, Action<bool> callback)
    {
        // The user argument is ignored and no sign-in screen appears. The result is only whether a
        // test set an account, while GameCircle signs the player in through Amazon's service.
        Later.Run(() => callback(account != null));
    }

    public void RequestLocalPlayer(Action<bool> callback)
    {
        Later.Run(() =>
        {
            AGSSocialLocalUser.currentPlayer = account;
            callback(account != null);
        });
    }

    public void RequestFriends(Action<bool> callback)
    {
        Later.Run(() =>
        {
            AGSSocialLocalUser.friendList = account == null ? new List<AGSSocialUser>() : Friends.Select(f => new AGSSocialUser { player = f }).ToList();
            callback(account != null);
        });
    }

    internal static string SignInError { get { return account == null ? "Service not ready: no player signed in" : null; } }

    internal static Dictionary<string, long> ScoresOf(string leaderboardId)
    {
        if (!Scores.TryGetValue(leaderboardId, out var board)) Scores[leaderboardId] = board = new Dictionary<string, long>();
        return board;
    }

    internal static AGSPlayer Player(string id)
    {
        // A player who is neither the account nor a friend gets the id as alias. GameCircle
        // reports the player's own alias.
        return account?.playerId == id ? account : Friends.FirstOrDefault(f => f.playerId == id) ?? new AGSPlayer { playerId = id, alias = id };
    }
}

public static class AGSAchievementsClient
{
    public static event Action<AGSUpdateAchievementResponse> UpdateAchievementCompleted;
    public static event Action<AGSRequestAchievementsResponse> RequestAchievementsCompleted;

    public static void RequestAchievements()
    {
        var error = GameCircleSocial.SignInError;
        Later.Run(() => RequestAchievementsCompleted?.Invoke(new AGSRequestAchievementsResponse { error = error,
            achievements = GameCircleSocial.AchievementProgress.Select(a => new AGSAchievement { id = a.Key, progress = a.Value }).ToList() }));
    }

    /// <summary>
    /// This only records the overlay's name in Shown. The plugin opens the GameCircle achievements
    /// overlay.
    /// </summary>
    public static void ShowAchievementsOverlay() { GameCircleSocial.Shown.Add("achievements"); }

    public static void UpdateAchievementProgress(string achievementId, float progress)
    {
        var error = GameCircleSocial.SignInError;
        if (error == null)
            GameCircleSocial.AchievementProgress[achievementId] = Math.Max(progress, GameCircleSocial.AchievementProgress.TryGetValue(achievementId, out var p) ? p : 0f);
        Later.Run(() => UpdateAchievementCompleted?.Invoke(new AGSUpdateAchievementResponse { error = error }));
    }
}

public static class AGSLeaderboardsClient
{
    public static event Action<AGSRequestLeaderboardsResponse> RequestLeaderboardsCompleted;
    public static event Action<AGSRequestScoresResponse> RequestScoresCompleted;
    public static event Action<AGSRequestScoreForPlayerResponse> RequestScoreForPlayerCompleted;
    public static event Action<AGSSubmitScoreResponse> SubmitScoreCompleted;

    public static void ShowLeaderboardsOverlay() { GameCircleSocial.Shown.Add("leaderboards"); }

    public static void RequestLeaderboards()
    {
        var error = GameCircleSocial.SignInError;
        Later.Run(() => RequestLeaderboardsCompleted?.Invoke(new AGSRequestLeaderboardsResponse
            { error = error, leaderboards = GameCircleSocial.Leaderboards.Select(id => new AGSLeaderboard { id = id }).ToList() }));
    }

    public static void RequestScores(string leaderboardId, LeaderboardScope scope)
    {
        var error = GameCircleSocial.SignInError;
        Later.Run(() => RequestScoresCompleted?.Invoke(new AGSRequestScoresResponse
        {
            error = error,
            leaderboardId = leaderboardId,
            scores = error != null ? new List<AGSScore>() : ranked(leaderboardId, scope)
                .Select((s, i) => new AGSScore { rank = i + 1, scoreValue = s.Value, player = GameCircleSocial.Player(s.Key) }).ToList()
        }));
    }

    public static void RequestScoreForPlayer(string leaderboardId, string playerId, LeaderboardScope scope, int userData)
    {
        var error = GameCircleSocial.SignInError;
        var scores = error != null ? new List<KeyValuePair<string, long>>() : ranked(leaderboardId, scope);
        int index = scores.FindIndex(s => s.Key == playerId);
        if (error == null && index < 0) error = "No score for player " + playerId;
        Later.Run(() => RequestScoreForPlayerCompleted?.Invoke(new AGSRequestScoreForPlayerResponse
            { error = error, playerId = playerId, userData = userData, rank = index + 1, score = index < 0 ? 0 : scores[index].Value }));
    }

    public static void SubmitScore(string leaderboardId, long score)
    {
        var error = GameCircleSocial.SignInError;
        if (error == null)
        {
            var board = GameCircleSocial.ScoresOf(leaderboardId);
            var id = GameCircleSocial.account.playerId;
            board[id] = Math.Max(score, board.TryGetValue(id, out var s) ? s : long.MinValue);
        }
        Later.Run(() => SubmitScoreCompleted?.Invoke(new AGSSubmitScoreResponse { error = error, leaderboardId = leaderboardId }));
    }

    /// <summary>The leaderboard's scores, best first; a friends scope keeps the account and its friends only.</summary>
    static List<KeyValuePair<string, long>> ranked(string leaderboardId, LeaderboardScope scope)
    {
        return GameCircleSocial.ScoresOf(leaderboardId)
            .Where(s => scope != LeaderboardScope.FriendsAllTime || s.Key == GameCircleSocial.account.playerId || GameCircleSocial.Friends.Any(f => f.playerId == s.Key))
            .OrderByDescending(s => s.Value).ToList();
    }
}
