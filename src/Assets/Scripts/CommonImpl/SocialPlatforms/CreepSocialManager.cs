/*
 * Coordinates the game's social platform work on top of the generic SocialManager: sign-in,
 * leaderboard and achievement syncing, sharing, invites and opening platform UI. After any sign-in
 * that yields at least one signed-in platform, authorizeCoroutine starts two coroutines that run
 * side by side and are not awaited: one reconciles per-level and overall coin scores with the
 * platforms' leaderboards, and one pushes achievement progress. Leaderboards fetched from the
 * platforms are kept in leaderboardsCache, keyed by platform and then by leaderboard type. Both
 * the score sync and the public GetScores overloads read from that cache. User-facing calls run
 * inside CreepsOverlieSingleton.Instance.WaitingRequest() scopes and report their outcomes through
 * the debug log.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Posts;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Responses;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.Scripts.CommonImpl.Players;
using Assets.Scripts.CommonImpl.Players.Statistics;
using Assets.Scripts.Scenes;
using Assets.Scripts.Scenes.Levels;
using Debug = ArgoFramework.DebugController;

namespace Assets.Scripts.CommonImpl.SocialPlatforms
{
    /// <summary>
    /// Acts as the SocialManager for its own type and also serves the user and score interfaces.
    /// Most public methods only start a private coroutine on this component and return at once.
    /// </summary>
    public class CreepSocialManager : SocialManager<CreepSocialManager>, ISocialUsersManager, ISocialScoreManager
    {
        /// <summary>
        /// The outer key is the platform and the inner key is the leaderboard type, with at most
        /// one SocialLeaderboard per pair. reloadLeaderboardsCache rebuilds a platform's inner map
        /// from scratch, so a platform that answered a fetch unsuccessfully still has an entry,
        /// holding an empty map.
        /// </summary>
        private readonly Dictionary<SocialPlatformType, Dictionary<LeaderboardType, SocialLeaderboard>> leaderboardsCache
            = new Dictionary<SocialPlatformType, Dictionary<LeaderboardType, SocialLeaderboard>>();

        #region ISocialScoreManager implementation

        /// <summary>
        /// Raised at the end of updateScoreCoroutine, after the cache has been reloaded a second
        /// time. It is not raised when that coroutine exits early.
        /// </summary>
        public event System.Action OnScoresUpdated;

        /// <summary>
        /// Drops a single leaderboard type for one platform. After ScoreOverall is dropped, the
        /// next getScore for that platform goes through reloadLeaderboardAndGetScore.
        /// </summary>
        public void ClearScoreCache(SocialPlatformType platformType, LeaderboardType leaderboardType)
        {
            if (leaderboardsCache.ContainsKey(platformType))
                leaderboardsCache[platformType].Remove(leaderboardType);

            // The eventer is notified even when nothing was cached for the pair.
            CreepSocialManagerEventer.RaiseClearScoreCache(platformType, leaderboardType);
        }

        #endregion

        #region ISocialManager implementation

        /// <summary>
        /// Requests a validation pass, which UpdateSocialIfNeed consumes.
        /// </summary>
        public bool NeedUpdateSocial { get; set; }

        public void UpdateSocialIfNeed()
        {
            if (!NeedUpdateSocial)
                return;

            // onlyValidate true reads the users who are already signed in instead of prompting,
            // yet still triggers score and achievement sync for each of those platforms.
            Authorize(true, false);

            // Cleared right after the coroutine starts, not when it finishes, so a second call in
            // the same frame does nothing.
            NeedUpdateSocial = false;
        }

        #region Authorize

        /// <summary>
        /// Returns the first non-null user across the available platforms, or null when nobody is
        /// signed in.
        /// </summary>
        public SocialUser FirstAuthorizedUser()
        {
            return GetCurrentUsers().FirstOrDefault(user => user != null);
        }

        /// <summary>
        /// Covers every platform returned by GetAvailablePlatforms.
        /// </summary>
        public Coroutine Authorize(bool onlyValidate, bool onStart)
        {
            return Authorize(onlyValidate, onStart, GetAvailablePlatforms());
        }
        public Coroutine Authorize(bool onlyValidate, bool onStart, params SocialPlatformType[] platformTypes)
        {
            // No per-platform callback is passed here; callers that need each result use
            // authorizeCoroutine directly, as invite and the show methods do.
            return StartCoroutine(authorizeCoroutine(onlyValidate, onStart, null, platformTypes));
        }
        /// <summary>
        /// Collects a platform-to-user pair for each successful sign-in and calls action once per
        /// platform with its outcome. It then starts score and achievement sync for just those
        /// platforms.
        /// </summary>
        private IEnumerator authorizeCoroutine(bool onlyValidate, bool onStart, System.Action<SocialResponseWithItem<SocialUser>> action, params SocialPlatformType[] platformTypes)
        {
            Dictionary<SocialPlatformType, SocialUser> authorizeSuccess = new Dictionary<SocialPlatformType, SocialUser>();
            if (onlyValidate)
            {
                // users[i] is paired with platformTypes[i], so GetCurrentUsers must return one
                // slot per requested platform in the same order; a null slot means that platform
                // is not signed in.
                SocialUser[] users = GetCurrentUsers(platformTypes);
                for (int i = 0; i < users.Length; i++)
                {
                    SocialUser user = users[i];

                    if (action != null) action(new SocialResponseWithItem<SocialUser>(user != null, platformTypes[i], user));

                    if (user != null)
                        authorizeSuccess[platformTypes[i]] = user;
                }
            }
            else
            {
                // The waiting overlay covers only the interactive sign-in. It is disposed once
                // that yield returns, before the sync coroutines start.
                using (CreepsOverlieSingleton.Instance.WaitingRequest())
                {
                    yield return StartCoroutine(Authorize(responses =>
                    {
                        Debug.Log(string.Format("Try authorize on {0} platforms", responses.Length));
                        foreach (SocialResponseWithItem<SocialUser> response in responses)
                        {
                            Debug.Log(string.Format("authorize[{0}] is {1}", response.PlatformType, response.IsSuccess ? "succeeded" : "failed"));

                            if (action != null) action(response);

                            if (response.IsSuccess)
                                authorizeSuccess.Add(response.PlatformType, response.Item);
                        }
                    }, onStart, platformTypes));
                }
            }

            // Nothing to sync when no platform is signed in.
            if (authorizeSuccess.Count == 0) yield break;

            // Score and achievement sync run side by side and neither is awaited, so this
            // coroutine ends before either of them.
            StartCoroutine(updateScoreCoroutine(authorizeSuccess));
            StartCoroutine(tryUpdateAllAchievements(authorizeSuccess));
        }

        /// <summary>
        /// Reconciles scores for the signed-in platforms in a fixed order: load every leaderboard,
        /// run the per-level pass and wait for it, run the overall pass, reload the cache, then
        /// raise OnScoresUpdated.
        /// </summary>
        private IEnumerator updateScoreCoroutine(Dictionary<SocialPlatformType, SocialUser> authorizeSuccess)
        {
            // Only platforms whose settings implement ICreepSocialSettings and list at least one
            // leaderboard ID take part.
            var settingses = new Dictionary<SocialPlatformType, ICreepSocialSettings>();
            foreach (var platformType in authorizeSuccess.Keys)
            {
                var settings = GetSettings(platformType) as ICreepSocialSettings;
                if (settings == null || settings.LeaderBoardIDs.Count == 0)
                    continue;
                settingses[platformType] = settings;
            }
            if (settingses.Count == 0)
                yield break;

            // Every leaderboard type is fetched so that both the per-level pass and the overall
            // pass find their leaderboards.
            yield return reloadLeaderboardsCache(settingses, allLeaderboardTypes());
            // Count here is the number of platform entries, not the number of leaderboards.
            if (leaderboardsCache.Count == 0)
                yield break;
            // Regroups the cache by type across platforms. For example, two platforms that each
            // map Level1 and ScoreOverall give {Level1: [lbA, lbB], ScoreOverall: [lbA2, lbB2]}.
            Dictionary<LeaderboardType, List<SocialLeaderboard>> leaderboards = getCachedLeaderboards(settingses.Keys);
            // Each level that has a leaderboard becomes one step. The composite is played and then
            // awaited before the overall pass starts.
            var steps = new CompositeItem(getUpdateSimpleScoreCoroutines(authorizeSuccess, leaderboards));
            steps.Play();
            yield return this.WaitOperations(steps);

            // ScoreOverall is handled on its own because it is compared with
            // LevelResults.OverallMaxCoins rather than with a single level's MaxCoins.
            if (leaderboards.ContainsKey(LeaderboardType.ScoreOverall))
                yield return StartCoroutine(updateScoreOverallCoroutine(authorizeSuccess, leaderboards[LeaderboardType.ScoreOverall]));

            // The cache is reloaded after the uploads, before listeners are notified.
            yield return reloadLeaderboardsCache(settingses, allLeaderboardTypes());

            if (OnScoresUpdated != null)
                OnScoresUpdated();
        }

        /// <summary>
        /// Returns every LeaderboardType except None, in the order Enum.GetValues gives. The array
        /// is sized for exactly one excluded value, so the enum must contain None exactly once.
        /// Example: None, Level1, ScoreOverall gives [Level1, ScoreOverall].
        /// </summary>
        private static LeaderboardType[] allLeaderboardTypes()
        {
            var values = System.Enum.GetValues(typeof (LeaderboardType));
            var result = new LeaderboardType[values.Length-1];
            int i = 0;
            foreach (LeaderboardType value in values)
            {
                if (value == LeaderboardType.None) continue;
                result[i] = value;
                i++;
            }
            return result;
        }
        /// <summary>
        /// Turns the cache for the given platforms into type-to-list form. A type is absent from
        /// the result when none of the given platforms has it cached.
        /// </summary>
        private Dictionary<LeaderboardType, List<SocialLeaderboard>> getCachedLeaderboards(ICollection<SocialPlatformType> platformTypes)
        {
            Dictionary<LeaderboardType, List<SocialLeaderboard>> leaderboards = new Dictionary<LeaderboardType, List<SocialLeaderboard>>();
            foreach (KeyValuePair<SocialPlatformType, Dictionary<LeaderboardType, SocialLeaderboard>> kv in leaderboardsCache)
            {
                if (!platformTypes.Contains(kv.Key)) continue;
                foreach (KeyValuePair<LeaderboardType, SocialLeaderboard> leaderboardKv in kv.Value)
                {
                    if (!leaderboards.ContainsKey(leaderboardKv.Key))
                        leaderboards[leaderboardKv.Key] = new List<SocialLeaderboard>();
                    leaderboards[leaderboardKv.Key].Add(leaderboardKv.Value);
                }
            }
            return leaderboards;
        }
        /// <summary>
        /// Returns null when either the platform or the type is missing; getScore treats that null
        /// as its signal to reload.
        /// </summary>
        private SocialLeaderboard getCachedLeaderboard(SocialPlatformType platformType, LeaderboardType leaderboardType)
        {
            if (!leaderboardsCache.ContainsKey(platformType) || !leaderboardsCache[platformType].ContainsKey(leaderboardType))
                return null;
            return leaderboardsCache[platformType][leaderboardType];
        }

        /// <summary>
        /// Fetches all leaderboards of each listed platform and keeps only those whose
        /// LeaderboardID matches a configured ID for one of the requested types. Each responding
        /// platform's inner map is cleared first, so a reload for ScoreOverall alone, as in
        /// reloadLeaderboardAndGetScore, also drops that platform's other cached types.
        /// </summary>
        private Coroutine reloadLeaderboardsCache(Dictionary<SocialPlatformType, ICreepSocialSettings> settingses, params LeaderboardType[] leaderboardTypes)
        {
            return StartCoroutine(GetLeaderboards(responses =>
            {
                foreach (SocialResponseWithItems<SocialLeaderboard> response in responses)
                {
                    if (leaderboardsCache.ContainsKey(response.PlatformType))
                        leaderboardsCache[response.PlatformType].Clear();
                    else
                        leaderboardsCache[response.PlatformType] = new Dictionary<LeaderboardType, SocialLeaderboard>();

                    Debug.Log(string.Format("getLeaderboards[{0}] is {1}", response.PlatformType, response.IsSuccess ? "succeeded" : "failed"));
                    if (!response.IsSuccess) continue;

                    // settingses must hold every platform that responds, since it is indexed by
                    // response.PlatformType.
                    foreach (KeyValuePair<LeaderboardType, string> kvp in settingses[response.PlatformType].LeaderBoardIDs)
                    {
                        var leaderboardType = kvp.Key;
                        // Skips configured types that were not requested.
                        if (System.Array.IndexOf(leaderboardTypes, leaderboardType) == -1)
                            continue;
                        string leaderboardID = kvp.Value;
                        // If several fetched leaderboards share the ID, the last one wins.
                        foreach (SocialLeaderboard leaderboard in response.Items)
                        {
                            if (leaderboard.LeaderboardID != leaderboardID) continue;
                            leaderboardsCache[response.PlatformType][leaderboardType] = leaderboard;
                        }
                    }
                }
            }, settingses.Keys.ToList().ToArray()));
        }
        /// <summary>
        /// Lazily yields one step per level, in LevelsController order. The loop index i doubles as
        /// the index into Player.LevelResults, so the two lists must line up. A level with no
        /// matching leaderboard is skipped but still uses up its index.
        /// </summary>
        private IEnumerable<ISyncScenarioItem> getUpdateSimpleScoreCoroutines(Dictionary<SocialPlatformType, SocialUser> authorizeSuccess, Dictionary<LeaderboardType, List<SocialLeaderboard>> leaderboards)
        {
            if(LevelsController.Instance.Levels == null)
                yield break;

            for (int i = 0; i < LevelsController.Instance.Levels.Count; i++)
            {
                LevelTemplate levelInfo = LevelsController.Instance.Levels[i];
                if (!leaderboards.ContainsKey(levelInfo.LeaderboardType))
                    continue;
                yield return
                    new CoroutineScenarioItem(updateSimpleScoreCoroutine(authorizeSuccess, leaderboards[levelInfo.LeaderboardType], i), true);
            }
        }
        /// <summary>
        /// For one level, queries the user's own score on each of its platform leaderboards at the
        /// same time, then uploads the local MaxCoins to every leaderboard gathered in notUpdated.
        /// Example: with local MaxCoins 120 and TryUpdateMaxCoins returning false, a platform
        /// reporting 100 or no score gets 120 uploaded, while one reporting 150 is left alone.
        /// </summary>
        private IEnumerator updateSimpleScoreCoroutine(Dictionary<SocialPlatformType, SocialUser> authorizeSuccess, List<SocialLeaderboard> leaderboards, int level)
        {
            var notUpdated = new List<SocialLeaderboard>();
            // Each query is started with Play immediately, and all of them are awaited together.
            var getScoreItems = new ISyncOperation[leaderboards.Count];
            for (int i = 0; i < leaderboards.Count; i++)
            {
                SocialLeaderboard leaderboard = leaderboards[i];
                // The score is requested for the signed-in user's ID on the leaderboard's own
                // platform. That platform is always a key of authorizeSuccess, because the cache
                // was grouped from those platforms only.
                var getScoreItem = new CoroutineScenarioItem(GetScores(leaderboard, responses =>
                {
                    Debug.Log(string.Format("getScores[{0}] is {1}", responses.PlatformType, responses.IsSuccess ? "succeeded" : "failed"));
                    long? value = null;
                    if (responses.IsSuccess)
                        foreach (SocialScore score in responses.Items)
                        {
                            // When several items come back, the last item's value is kept.
                            value = score.Value;
                            Debug.Log(string.Format("score[{0}] = {1}", leaderboard.PlatformType, value));
                        }

                    // A true result from TryUpdateMaxCoins replaces notUpdated with the whole
                    // leaderboards list, so every platform for this level is resubmitted. The
                    // Count guard that follows then blocks further additions, since both lists are
                    // the same size.
                    if (value != null && Singleton<Game>.Instance.Player.LevelResults[level].TryUpdateMaxCoins(value.Value, false))
                        notUpdated = leaderboards;
                    else if (notUpdated.Count < leaderboards.Count
                        && (value == null || (value != null && value.Value < Singleton<Game>.Instance.Player.LevelResults[level][LevelStatisticKey.MaxCoins])))
                        notUpdated.Add(leaderboard);
                }, authorizeSuccess[leaderboard.PlatformType].ID), true);
                getScoreItem.Play();
                getScoreItems[i] = getScoreItem;
            }
            yield return this.WaitOperations(getScoreItems);

            // MaxCoins is read as each upload is built, after all queries have finished, so it
            // includes any change made by TryUpdateMaxCoins.
            if (notUpdated.Count > 0)
            {
                var stepItems = new List<ISyncOperation>(notUpdated.Count);
                foreach (SocialLeaderboard leaderboard in notUpdated)
                {
                    stepItems.Add(new CoroutineScenarioItem(
                        UpdateScore(leaderboard.LeaderboardID, Singleton<Game>.Instance.Player.LevelResults[level][LevelStatisticKey.MaxCoins],
                        response => Debug.Log(string.Format("updateScore[{0}] is {1}", response.PlatformType, response.IsSuccess ? "succeeded" : "failed")),
                        leaderboard.PlatformType)
                        , true).PlayAndReturnSelf());
                }
                yield return this.WaitOperations(stepItems);
            }
        }

        /// <summary>
        /// Follows the same two-phase pattern for ScoreOverall, but compares with
        /// LevelResults.OverallMaxCoins and never changes local data. Example: with OverallMaxCoins
        /// 500, a platform reporting 450 or nothing gets 500 uploaded, and one reporting 500 or
        /// more does not.
        /// </summary>
        private IEnumerator updateScoreOverallCoroutine(Dictionary<SocialPlatformType, SocialUser> authorizeSuccess, List<SocialLeaderboard> leaderboards)
        {
            var notUpdated = new List<SocialLeaderboard>();
            var getScoreItems = new ISyncOperation[leaderboards.Count];
            for (int i = 0; i < leaderboards.Count; i++)
            {
                SocialLeaderboard leaderboard = leaderboards[i];
                var getScoreItem = new CoroutineScenarioItem(GetScores(leaderboard, response =>
                {
                    Debug.Log(string.Format("getScores[{0}] is {1}", response.PlatformType, response.IsSuccess ? "succeeded" : "failed"));
                    long? value = null;
                    // Only the first returned score is considered.
                    if (response.IsSuccess && response.Items.Count > 0)
                    {
                        SocialScore score = response.Items[0];
                        value = score.Value;
                        Debug.Log(string.Format("score[{0}] = {1}", leaderboard.PlatformType, value));
                    }

                    if (value == null
                        || (value != null
                            && value.Value < Singleton<Game>.Instance.Player.LevelResults.OverallMaxCoins))
                        notUpdated.Add(leaderboard);
                }, authorizeSuccess[leaderboard.PlatformType].ID), true);
                getScoreItem.Play();
                getScoreItems[i] = getScoreItem;
            }
            yield return this.WaitOperations(getScoreItems);

            if (notUpdated.Count > 0)
            {
                List<ISyncOperation> stepItems = new List<ISyncOperation>(notUpdated.Count);
                foreach (SocialLeaderboard leaderboard in notUpdated)
                {
                    stepItems.Add(new CoroutineScenarioItem(
                        UpdateScore(leaderboard.LeaderboardID,
                        Singleton<Game>.Instance.Player.LevelResults.OverallMaxCoins,
                        response => Debug.Log(string.Format("updateScore[{0}] is {1}", response.PlatformType, response.IsSuccess ? "succeeded" : "failed")),
                        leaderboard.PlatformType)
                        , true).PlayAndReturnSelf());
                }
                yield return this.WaitOperations(stepItems);
            }
        }

        /// <summary>
        /// Fetches achievements from each signed-in platform that has achievement IDs configured
        /// and matches them to local AchievementKey entries by ID. It starts an update, without
        /// awaiting it, when local progress differs from the platform's by more than 0.5. Example:
        /// local 1.0 against platform 0.4 is updated; 0.8 against 0.4 is not.
        /// </summary>
        private IEnumerator tryUpdateAllAchievements(Dictionary<SocialPlatformType, SocialUser> authorizeSuccess)
        {
            Dictionary<SocialPlatformType, ICreepSocialSettings> settingses = new Dictionary<SocialPlatformType, ICreepSocialSettings>();
            foreach (SocialPlatformType platformType in authorizeSuccess.Keys)
            {
                ICreepSocialSettings settings = GetSettings(platformType) as ICreepSocialSettings;
                if (settings == null || settings.AchievementIDs.Count == 0)
                    continue;
                settingses[platformType] = settings;
            }
            Debug.Log("tryUpdateAllAchievements settingses.Count " + settingses.Count);
            if (settingses.Count == 0)
                yield break;
            Dictionary<SocialPlatformType, List<SocialAchievement>> achievements = new Dictionary<SocialPlatformType, List<SocialAchievement>>();
            yield return StartCoroutine(GetAchievements(responses =>
            {
                foreach (SocialResponseWithItems<SocialAchievement> response in responses)
                {
                    if (response.IsSuccess)
                        achievements[response.PlatformType] = response.Items;
                }
            }, settingses.Keys.ToList().ToArray()));
            Debug.Log("tryUpdateAllAchievements achievements.Count " + achievements.Count);
            if (achievements.Count == 0)
                yield break;
            foreach (KeyValuePair<SocialPlatformType, List<SocialAchievement>> kv in achievements)
                foreach (SocialAchievement socialAchievement in kv.Value)
                    foreach (KeyValuePair<AchievementKey, string> kvp in settingses[kv.Key].AchievementIDs)
                    {
                        if (kvp.Value != socialAchievement.ID) continue;
                        // AchievementStorage.Achievements must contain every AchievementKey used
                        // in the settings.
                        float progress = AchievementStorage.Achievements[kvp.Key].GetProgress(Singleton<Game>.Instance.Player);
                        if (System.Math.Abs(progress - socialAchievement.Progress) > 0.5f)
                            StartCoroutine(UpdateAchievement(socialAchievement, progress, response => Debug.Log(string.Format("updateAchievement[{0}, {1}] is {2}", kvp.Key, response.PlatformType, response.IsSuccess ? "succeeded" : "failed"))));
                        // Stops at the first configured key whose ID matches this achievement.
                        break;
                    }
        }

        /// <summary>
        /// Marks the player as rated before the request. On completion the flag stays set only if
        /// the request succeeded or the player was already rated, so a first-time failure sets it
        /// back to false. Only MainPlatformType is used.
        /// </summary>
        public Coroutine Rate()
        {
            bool rated = SharedPlayer.IsRated;
            SharedPlayer.IsRated = true;
            return StartCoroutine(Rate(response =>
            {
                SharedPlayer.IsRated = response.IsSuccess || rated;
                Debug.Log(string.Format("Rate[{0}] is {1}", response.PlatformType, response.IsSuccess ? "succeeded" : "failed"));
            }, MainPlatformType));
        }

        #endregion
        #region ISocialUsersManager implementation

        /// <summary>
        /// Reorders the arguments into the inherited GetUsers(userIDs, callback, platforms) form
        /// for a single platform.
        /// </summary>
        public IEnumerator GetUsers(SocialPlatformType platformType, System.Action<SocialResponseWithItems<SocialUser>[]> callback, params string[] userIDs)
        {
            return GetUsers(userIDs, callback, platformType);
        }
        /// <summary>
        /// Same reordering for the inherited GetFriends, limited to one platform.
        /// </summary>
        public IEnumerator GetFriends(SocialPlatformType platformType, System.Action<SocialResponseWithItems<SocialUser>[]> callback)
        {
            return GetFriends(callback, platformType);
        }

        #endregion
        #region ISocialScoreManager implementation

        /// <summary>
        /// Both overloads query the platform's ScoreOverall leaderboard, loading it into the cache
        /// first when it is missing.
        /// </summary>
        public IEnumerator GetScores(SocialPlatformType platformType, System.Action<SocialResponseWithItems<SocialScore>> callback, params string[] userIDs)
        {
            return getScore(platformType, leaderboard => GetScores(leaderboard, callback, userIDs));
        }
        public IEnumerator GetScores(SocialPlatformType platformType, System.Action<SocialResponseWithItems<SocialScore>> callback, int from, int count)
        {
            return getScore(platformType, leaderboard => GetScores(leaderboard, from, count, callback));
        }

        /// <summary>
        /// Returns the request itself when the leaderboard is cached, and otherwise a coroutine
        /// that reloads first. Nothing runs until the caller steps through the returned enumerator.
        /// </summary>
        private IEnumerator getScore(SocialPlatformType platformType, System.Func<SocialLeaderboard, IEnumerator> getAction)
        {
            SocialLeaderboard leaderboard = getCachedLeaderboard(platformType, LeaderboardType.ScoreOverall);
            return leaderboard == null ? reloadLeaderboardAndGetScore(platformType, getAction) : getAction(leaderboard);
        }
        /// <summary>
        /// Reloads only ScoreOverall for this platform, which also clears the platform's other
        /// cached types. If the leaderboard is still not found, getAction never runs and the
        /// callback is never called.
        /// </summary>
        private IEnumerator reloadLeaderboardAndGetScore(SocialPlatformType platformType, System.Func<SocialLeaderboard, IEnumerator> getAction)
        {
            Dictionary<SocialPlatformType, ICreepSocialSettings> settingses = new Dictionary<SocialPlatformType, ICreepSocialSettings>();
            settingses[platformType] = GetSettings(platformType) as ICreepSocialSettings;

            yield return reloadLeaderboardsCache(settingses, LeaderboardType.ScoreOverall);

            SocialLeaderboard leaderboard = getCachedLeaderboard(platformType, LeaderboardType.ScoreOverall);
            if (leaderboard != null)
                yield return StartCoroutine(getAction(leaderboard));
        }


        #endregion
        #region ISocialManager implementation

        public Coroutine Invite(SocialPlatformType platformType)
        {
            return StartCoroutine(invite(platformType));
        }
        /// <summary>
        /// Signs the user in interactively on the chosen platform and sends the invite only when
        /// that succeeds. The waiting overlay stays up across both steps.
        /// </summary>
        private IEnumerator invite(SocialPlatformType platformType)
        {
            using (CreepsOverlieSingleton.Instance.WaitingRequest())
            {
                bool authorizeSuccess = false;
                // The lambda keeps the outcome of the last response delivered for this platform.
                yield return StartCoroutine(authorizeCoroutine(false, false, response => authorizeSuccess = response.IsSuccess, platformType));
                Debug.Log(string.Format("inviteAuthorized[{0}] is {1}", platformType, authorizeSuccess));
                if (!authorizeSuccess)
                    yield break;
                yield return StartCoroutine(Invite(response =>
                {
                    Debug.Log(string.Format("invite[{0}] is {1}", response.PlatformType, response.IsSuccess ? "succeeded" : "failed"));
                }, platformType));
            }
        }

        /// <summary>
        /// Starts sign-out without returning the coroutine, so callers cannot wait on it; results
        /// are only logged.
        /// </summary>
        public void Deauthorize(params SocialPlatformType[] platformTypes)
        {
            StartCoroutine(Deauthorize(responses =>
            {
                Debug.Log(string.Format("Try deautorize on {0} platforms", responses.Length));
                foreach (SocialResponse response in responses)
                {
                    Debug.Log(string.Format("deauthorize[{0}] is {1}", response.PlatformType, response.IsSuccess ? "succeeded" : "failed"));
                }
            }, platformTypes));
        }

        #endregion
        #region ISocialOpenSocialUIManager implementation

        public void ShowLeaderboards()
        {
            StartCoroutine(showLeaderboardsCoroutine(MainPlatformType));
        }
        /// <summary>
        /// Targets MainPlatformType and needs a successful interactive sign-in first, as invite
        /// does; on failure the platform UI is never opened.
        /// </summary>
        private IEnumerator showLeaderboardsCoroutine(SocialPlatformType platformType)
        {
            using (CreepsOverlieSingleton.Instance.WaitingRequest())
            {
                Debug.Log(string.Format("Try showLeaderboard on {0}", platformType));
                bool authorizeSuccess = false;
                yield return StartCoroutine(authorizeCoroutine(false, false, response => authorizeSuccess = response.IsSuccess, platformType));
                if (!authorizeSuccess)
                    yield break;
                yield return StartCoroutine(ShowLeaderboards(response =>
                    Debug.Log(string.Format("show leaderboard[{0}] is {1}", response.PlatformType, response.IsSuccess ? "succeeded" : "failed")),
                    platformType));
            }
        }

        public void ShowAchievements()
        {
            StartCoroutine(showAchievementsCoroutine(MainPlatformType));
        }
        /// <summary>
        /// Same flow as showLeaderboardsCoroutine, but opens the achievements UI.
        /// </summary>
        private IEnumerator showAchievementsCoroutine(SocialPlatformType platformType)
        {
            using (CreepsOverlieSingleton.Instance.WaitingRequest())
            {
                Debug.Log(string.Format("Try show achievement on {0}", platformType));
                bool authorizeSuccess = false;
                yield return StartCoroutine(authorizeCoroutine(false, false, response => authorizeSuccess = response.IsSuccess, platformType));
                if (!authorizeSuccess)
                    yield break;
                yield return StartCoroutine(ShowAchievements(response =>
                    Debug.Log(string.Format("showAchievement[{0}] is {1}", response.PlatformType, response.IsSuccess ? "succeeded" : "failed")),
                platformType));
            }
        }

        #endregion
        #region ISocialPostManager implementation

        /// <summary>
        /// Post the specified text and screenshot on social wall.
        /// </summary>
        /// <param name="text">Text to post on wall.</param>
        /// <param name="screenshot">Screenshot to post.</param>
        public void Post(string text, Texture2D screenshot, SocialPlatformType platformType)
        {
            // Returns at once; the overlay in postCoroutine stays up until the platform responds.
            StartCoroutine(postCoroutine(text, screenshot, platformType));
        }
        private IEnumerator postCoroutine(string text, Texture2D screenshot, SocialPlatformType platformType)
        {
            using (CreepsOverlieSingleton.Instance.WaitingRequest())
            {
                yield return StartCoroutine(Post(text, screenshot, response =>
                    Debug.Log(string.Format("post[{0}] is {1}", response.PlatformType, response.IsSuccess ? "succeeded" : "failed")),
                    platformType));
            }
        }

        /// <summary>
        /// Posts the link.
        /// </summary>
        /// <param name="contentUrl">Content URL.</param>
        /// <param name="contentTitle">Content title.</param>
        /// <param name="contentDescription">Content description.</param>
        /// <param name="photoUrl">Photo URL.</param>
        public void ShareLink(string contentUrl, string contentTitle, string contentDescription, string photoUrl, SocialPlatformType platformType)
        {
            // Returns at once; the overlay in shareLinkCoroutine stays up until the platform
            // responds.
            StartCoroutine(shareLinkCoroutine(contentUrl, contentTitle, contentDescription, photoUrl, platformType));
        }
        private IEnumerator shareLinkCoroutine(string contentUrl, string contentTitle, string contentDescription, string photoUrl, SocialPlatformType platformType)
        {
            using (CreepsOverlieSingleton.Instance.WaitingRequest())
            {
                yield return StartCoroutine(ShareLink(contentUrl, contentTitle, contentDescription, photoUrl, response =>
                    Debug.Log(string.Format("shareLink[{0}] is {1}", response.PlatformType, response.IsSuccess ? "succeeded" : "failed")),
                    platformType));
            }
        }

        public void SendAppRequest(AppRequestParameters appRequestParameters, System.Action<SocialResponseWithItems<string>> callback, SocialPlatformType platformType)
        {
            // The caller's callback, when one is given, receives the same response after it has
            // been logged.
            StartCoroutine(sendAppRequestCoroutine(appRequestParameters, callback, platformType));
        }
        private IEnumerator sendAppRequestCoroutine(AppRequestParameters appRequestParameters, System.Action<SocialResponseWithItems<string>> callback, SocialPlatformType platformType)
        {
            using (CreepsOverlieSingleton.Instance.WaitingRequest())
            {
                // base. selects the inherited coroutine; a plain call with these arguments would
                // bind to this class's void SendAppRequest.
                yield return
                    StartCoroutine(base.SendAppRequest(appRequestParameters, response =>
                    {
                        Debug.Log(string.Format("apprequet[{0}] is {1}", response.PlatformType, response.IsSuccess ? "succeeded" : "failed"));
                        if (callback != null) callback(response);
                    }, platformType));
            }
        }

        #endregion

        #endregion
    }
}
