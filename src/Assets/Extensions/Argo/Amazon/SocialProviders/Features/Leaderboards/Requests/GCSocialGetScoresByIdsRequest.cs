/*
 * Looks up one score per requested player on a leaderboard, sending a separate global all-time
 * query for each user ID and tagging it with a number. The handler matches responses by that tag,
 * keeps the successful ones, and completes once every tag has been answered. Tags come from a
 * static counter, so requests alive at the same time use different tags.
 */
using System.Collections.Generic;
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards.Requests;

namespace Assets.Extensions.Argo.Amazon.SocialProviders.Features.Leaderboards.Requests
{
    public class GCSocialGetScoresByIdsRequest :
        SocialGetScoresRequest<GCSocialLeaderboardProvider, GameCircleSocialPlatformProvider,
            IGameCircleSocialSettings>
    {
        private readonly List<SocialScore> scores;
        private readonly bool isSubscribed;
        /// <summary>
        /// Tags still waiting for an answer; each answered tag is removed, and an empty list means
        /// every lookup has come back.
        /// </summary>
        private readonly List<int> userDatas;
        /// <summary>
        /// Shared by all instances and pre-incremented, so the first tag handed out is 1 and each
        /// later lookup gets the next number.
        /// </summary>
        private static int userDataIterator;

        public GCSocialGetScoresByIdsRequest(SocialLeaderboard leaderboard, string[] userIDs,
            GCSocialLeaderboardProvider provider) : base(provider)
        {
            if (!IsAuthorized)
            {
                Complete(false);
                return;
            }

            AGSLeaderboardsClient.RequestScoreForPlayerCompleted += onRequestScoreForPlayerCompleted;
            isSubscribed = true;

            // The lists are created only past the authorization check, so after an early failure
            // Scores returns null.
            scores = new List<SocialScore>(userIDs.Length);
            userDatas = new List<int>(userIDs.Length);

            for (int i = 0; i < userIDs.Length; i++)
            {
                // For two user IDs with the counter at 4, the tags are 5 and 6, and each query
                // carries its tag back as userData.
                userDatas.Add(++userDataIterator);
                AGSLeaderboardsClient.RequestScoreForPlayer(leaderboard.LeaderboardID, userIDs[i],
                    LeaderboardScope.GlobalAllTime, userDatas[i]);
            }

            if (userIDs.Length == 0)
                Complete(true);
        }

        public override List<SocialScore> Scores
        {
            get { return scores; }
        }

        private void onRequestScoreForPlayerCompleted(AGSRequestScoreForPlayerResponse response)
        {
            // An error is logged and gives no score, but still counts as an answer below.
            if (response.IsError())
            {
                DebugController.LogWarning(string.Format("can't get score for {0} : {1}", response.playerId,
                    response.error));
            }
            // Responses tagged by another request are ignored here, though the warning above is
            // still logged for them.
            if (!userDatas.Contains(response.userData))
                return;

            if (!response.IsError())
                scores.Add(new GCSocialScore(response));
            userDatas.Remove(response.userData);

            // With an empty user list no lookup is sent, so the constructor completes the request instead.
            if (userDatas.Count == 0)
                Complete(true);
        }

        public override void Dispose()
        {
            base.Dispose();
            if (isSubscribed)
                AGSLeaderboardsClient.RequestScoreForPlayerCompleted -= onRequestScoreForPlayerCompleted;
        }
    }
}
