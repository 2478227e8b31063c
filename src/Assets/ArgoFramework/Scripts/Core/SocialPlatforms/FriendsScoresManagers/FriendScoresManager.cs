/*
 * Keeps a leaderboard window around the current user for one platform and sorts the friends in it
 * by rank. LoadNearFriends runs four chained steps: it fetches the user's own score, fetches the
 * scores around that rank, loads the user objects that are not yet cached, then raises
 * NearFriendsLoaded. The steps share a success flag and a score dictionary through captured
 * locals. When a user change is reported for this platform, the cached scores are cleared and any
 * load in progress is stopped. UpdateClosestFriend picks a score from the last window loaded.
 */
using System;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.IoC;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using ArgoFramework;

namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.FriendsScoresManagers
{
    /// <summary>
    /// Lives as long as the ISocialManager subscription made in the constructor holds it; Friends
    /// caches users across loads and is never cleared.
    /// </summary>
    public class FriendScoresManager : IFriendScoresManager
    {
        private SocialScore closestFriend;
        private readonly SocialPlatformType platformType;

        public FriendScoresManager(SocialPlatformType platformType)
        {
            Friends = new Dictionary<string, SocialUser>();
            FriendScores = new List<SocialScore>();
            this.platformType = platformType;
            // The subscription lets onUserChanged drop cached scores whenever the current user for
            // this platform changes.
            IoCContainer.GetInstance<ISocialManager>().CurrentUserChanged += onUserChanged;
        }

        /// <summary>
        /// Called with the index UpdateClosestFriend stopped at.
        /// </summary>
        public Action<int> ClosestFriendUpdated { get; set; }
        /// <summary>
        /// Called with the requested lower and higher counts, not the counts found in the response.
        /// </summary>
        public Action<int, int> NearFriendsLoaded { get; set; }
        public SocialScore CurrentSelfScore { get; private set; }
        public Dictionary<string, SocialUser> Friends { get; private set; }
        public List<SocialScore> FriendScores { get; private set; }
        /// <summary>
        /// Null until a load reaches its third step, and reset to null when the user changes.
        /// </summary>
        public List<SocialScore> AllScores { get; private set; }
        /// <summary>
        /// Set from the current user's position in the last window response: the number of entries
        /// after the user, while HigherMeCount is the number before.
        /// </summary>
        public int LowerMeCount { get; private set; }
        public int HigherMeCount { get; private set; }
        public SocialPlatformType PlatformType { get { return platformType; } }

        public SocialScore ClosestFriend
        {
            get { return closestFriend; }
        }

        /// <summary>
        /// Walks AllScores backward from the last entry and keeps the first score whose Value is at
        /// least minScore. The index passed to ClosestFriendUpdated is the match's index, -1 if
        /// nothing matched, or 0 if AllScores is null.
        /// </summary>
        public void UpdateClosestFriend(long minScore)
        {
            closestFriend = null;
            int i = 0;
            if (AllScores != null)
            {
                for (i = AllScores.Count - 1; i >= 0; i--)
                {
                    if (AllScores[i].Value >= minScore)
                    {
                        closestFriend = AllScores[i];
                        break;
                    }
                }
            }

            if (ClosestFriendUpdated != null)
            {
                ClosestFriendUpdated(i);
            }
        }

        public ISyncScenarioItem LoadingScenarioItem { get; private set; }

        /// <summary>
        /// Returns null and starts nothing when there is no current user; otherwise it returns the
        /// newly started scenario.
        /// </summary>
        public ISyncScenarioItem LoadNearFriends(int lowerMeCount, int higherMeCount)
        {
            if (GetCurrentUser() == null)
            {
                return null;
            }

            // The window is the user plus both sides; for example, lowerMeCount 2 and
            // higherMeCount 3 give count 6.
            var count = higherMeCount + lowerMeCount + 1;
            var scores = new Dictionary<string, SocialScore>(count);
            // Shared by all steps: a failing step clears it so the later lazy steps skip their
            // work.
            var sequenceSuccess = true;

            // Only one load runs at a time; starting a new one stops the previous scenario first.
            if (LoadingScenarioItem != null)
            {
                LoadingScenarioItem.Stop();
            }
            LoadingScenarioItem = new SyncScenario(
                new LazyCoroutineScenarioItem(() =>
                {
                    // Step one fetches the current user's own score, which gives the rank the
                    // window is built around.
                    return IoCContainer.GetInstance<ISocialScoreManager>().GetScores(platformType, scoreResponse =>
                    {
                        DebugController.Log("get my score " + scoreResponse.IsSuccess);
                        // A failed or empty response stops the whole scenario, so CurrentSelfScore
                        // keeps its earlier value.
                        if (!scoreResponse.IsSuccess || scoreResponse.Items.Count == 0)
                        {
                            sequenceSuccess = false;
                            LoadingScenarioItem.Stop();
                            return;
                        }

                        CurrentSelfScore = scoreResponse.Items[0];
                    }, GetCurrentUser().ID);
                }, true),
                new LazyCoroutineScenarioItem(() =>
                {
                    // Lazy steps build their work only when reached, so this check sees the result
                    // of step one.
                    if (!sequenceSuccess || CurrentSelfScore == null)
                    {
                        return null;
                    }

                    // Step two asks for count scores starting higherMeCount above the user's rank;
                    // for example, rank 10 with higherMeCount 3 and count 6 asks from rank 7.
                    return IoCContainer.GetInstance<ISocialScoreManager>().GetScores(platformType, scoreResponse =>
                    {
                        DebugController.Log("get  scores " + scoreResponse.IsSuccess);
                        if (!scoreResponse.IsSuccess || scoreResponse.Items.Count == 0 || GetCurrentUser() == null)
                        {
                            sequenceSuccess = false;
                            LoadingScenarioItem.Stop();
                            return;
                        }

                        var currentUserID = GetCurrentUser().ID;
                        // For example, with 6 items and the current user at index 3, HigherMeCount
                        // becomes 3 and LowerMeCount 2.
                        for (int i = 0; i < scoreResponse.Items.Count; i++)
                        {
                            if (scoreResponse.Items[i].UserID == currentUserID)
                            {
                                LowerMeCount = scoreResponse.Items.Count - i - 1;
                                HigherMeCount = i;
                            }

                            // Keyed by user ID, so a repeated user keeps the last entry returned.
                            scores[scoreResponse.Items[i].UserID] = scoreResponse.Items[i];
                        }
                    }, CurrentSelfScore.Rank - higherMeCount, count);
                }, true),
                new LazyCoroutineScenarioItem(() =>
                {
                    DebugController.Log("get friends. sequenceSuccess" + sequenceSuccess);
                    if(!sequenceSuccess)
                    {
                        return null;
                    }

                    var friendIDs = new List<string>(scores.Count);
                    // FriendScores is rebuilt from this window; users already cached are placed
                    // right away, the rest after their users load.
                    FriendScores.Clear();
                    foreach (var score in scores.Values)
                    {
                        if(!Friends.ContainsKey(score.UserID))
                        {
                            friendIDs.Add(score.UserID);
                        }
                        else
                        {
                            updateScore(score);
                        }
                    }

                    // Holds every score in the window, whether or not its user is cached yet.
                    AllScores = new List<SocialScore>(scores.Values);
                    // When every user is already cached, no users request is made and the scenario
                    // goes straight to the final step.
                    if (friendIDs.Count == 0)
                    {
                        return null;
                    }

                    // Step three loads the missing users; each one is cached in Friends and its
                    // score is placed into FriendScores.
                    return IoCContainer.GetInstance<ISocialUsersManager>().GetUsers(platformType, friendsResponse =>
                    {
                        foreach (var scoreResponse in friendsResponse)
                        {
                            DebugController.Log("get friends. scoreResponse" + scoreResponse.IsSuccess);
                            // The first failed response ends the callback, so users in later
                            // responses are neither cached nor placed.
                            if(!scoreResponse.IsSuccess)
                            {
                                return;
                            }

                            foreach (var socialUser in scoreResponse.Items)
                            {
                                Friends[socialUser.ID] = socialUser;
                                // Relies on each returned user's ID being one of the keys
                                // requested from scores.
                                updateScore(scores[socialUser.ID]);
                            }
                        }
                    }, friendIDs.ToArray());
                }, true),
                new ActionScenarioItem(() =>
                {
                    // Step four is reached only if the scenario was not stopped by a failing step.
                    if (NearFriendsLoaded != null)
                    {
                        NearFriendsLoaded(lowerMeCount, higherMeCount);
                    }
                }));

            // The scenario starts at once and the same item is returned, so callers can wait on it
            // or stop it.
            return LoadingScenarioItem.PlayAndReturnSelf();
        }

        /// <summary>
        /// Resolved through the container on each call, so it reflects the current user at the
        /// moment each step runs.
        /// </summary>
        private SocialUser GetCurrentUser()
        {
            return IoCContainer.GetInstance<ISocialManager>().GetCurrentUser(platformType);
        }

        /// <summary>
        /// Keeps FriendScores in ascending rank order with at most one entry per user: old entries
        /// for the user are removed, then the score goes before the first entry with a higher rank.
        /// For example, ranks 2, 5 and 9 with a new rank 6 give 2, 5, 6 and 9; an equal rank goes
        /// after the existing one.
        /// </summary>
        private void updateScore(SocialScore newScore)
        {
            FriendScores.RemoveAll(sc => sc.UserID == newScore.UserID);
            var scoreAdded = false;
            for (int i = 0; i < FriendScores.Count; i++)
            {
                if (newScore.Rank < FriendScores[i].Rank)
                {
                    scoreAdded = true;
                    FriendScores.Insert(i, newScore);
                    break;
                }
            }

            if (!scoreAdded)
            {
                FriendScores.Add(newScore);
            }
        }

        /// <summary>
        /// Notifications for other platforms are ignored. Friends, LowerMeCount and HigherMeCount
        /// are kept, while scores and the closest friend are cleared and any running load is
        /// stopped.
        /// </summary>
        private void onUserChanged(SocialPlatformType changingPlatformType)
        {
            if (changingPlatformType == platformType)
            {
                AllScores = null;
                FriendScores.Clear();
                closestFriend = null;
                CurrentSelfScore = null;
                if (LoadingScenarioItem != null)
                {
                    LoadingScenarioItem.Stop();
                }
            }
        }
    }
}
