/*
 * Loads the friends all-time ranking for one leaderboard and keeps the slice starting at index
 * from with up to count entries. The constructor logs an error when the range reaches 100 but
 * still sends the query; the handler skips responses for other leaderboards, detaches itself, then
 * either fails or copies the slice and succeeds.
 */
using System.Collections.Generic;
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards.Requests;
using UnityEngine;

namespace Assets.Extensions.Argo.Amazon.SocialProviders.Features.Leaderboards.Requests
{
    public class GCSocialGetScoresByCountRequest :
        SocialGetScoresRequest<GCSocialLeaderboardProvider, GameCircleSocialPlatformProvider,
            IGameCircleSocialSettings>
    {
        private readonly int from;
        private readonly int count;
        private readonly SocialLeaderboard leaderboard;
        private readonly bool isSubscribed;
        private readonly List<SocialScore> scores = new List<SocialScore>();

        public GCSocialGetScoresByCountRequest(SocialLeaderboard leaderboard, int from, int count,
            GCSocialLeaderboardProvider provider) : base(provider)
        {
            if (!IsAuthorized)
            {
                Complete(false);
                return;
            }

            // Only a log: the query still goes ahead, and the slice is later cut to what the
            // response actually holds.
            if (from + count >= 100)
            {
                DebugController.LogError(string.Format("can't load {0} {1}, only 100 first positions availables", from,
                    count));
            }

            this.from = from;
            this.count = count;
            this.leaderboard = leaderboard;

            AGSLeaderboardsClient.RequestScoresCompleted += onRequestScoresCompleted;
            isSubscribed = true;

            AGSLeaderboardsClient.RequestScores(leaderboard.LeaderboardID, LeaderboardScope.FriendsAllTime);
        }

        public override List<SocialScore> Scores
        {
            get { return scores; }
        }

        private void onRequestScoresCompleted(AGSRequestScoresResponse response)
        {
            // Responses for other leaderboards on the shared event are skipped and leave the
            // handler attached.
            if (response.leaderboardId != leaderboard.LeaderboardID)
                return;
            AGSLeaderboardsClient.RequestScoresCompleted -= onRequestScoresCompleted;
            // A start index at or past the end of the returned list fails the request, for example
            // from 12 when 10 scores come back.
            if (response.IsError() || from >= response.scores.Count)
            {
                Complete(false);
                return;
            }

            // Takes at most the scores left after from: with 15 returned, from 10 and count 20
            // gives Min(20, 5) = 5 entries.
            foreach (AGSScore score in response.scores.GetRange(from, Mathf.Min(count, response.scores.Count - from)))
            {
                scores.Add(new GCSocialScore(score));
            }

            Complete(true);
        }

        public override void Dispose()
        {
            base.Dispose();
            if (isSubscribed)
                AGSLeaderboardsClient.RequestScoresCompleted -= onRequestScoresCompleted;
        }
    }
}
