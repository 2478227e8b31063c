/*
 * Fetches the game's leaderboard list from GameCircle and wraps each entry as a framework
 * leaderboard. The constructor checks authorization, attaches a handler to the shared completion
 * event and sends the query; the handler fills the list and completes, and Dispose detaches the
 * handler. Without authorization the request fails at once and the list stays empty.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards.Requests;

namespace Assets.Extensions.Argo.Amazon.SocialProviders.Features.Leaderboards.Requests
{
    public class GCSocialGetLeaderboardsRequest :
        SocialGetLeaderboardsRequest<GCSocialLeaderboardProvider, GameCircleSocialPlatformProvider,
            IGameCircleSocialSettings>
    {
        /// <summary>
        /// Created up front, so callers get an empty list rather than null after a failure.
        /// </summary>
        private readonly List<SocialLeaderboard> socialLeaderboards = new List<SocialLeaderboard>();
        private bool isSubscribed;

        public GCSocialGetLeaderboardsRequest(GCSocialLeaderboardProvider provider) : base(provider)
        {
            if (!IsAuthorized)
            {
                Complete(false);
                return;
            }

            AGSLeaderboardsClient.RequestLeaderboardsCompleted += OnRequestLeaderboardsCompleted;
            isSubscribed = true;

            AGSLeaderboardsClient.RequestLeaderboards();
        }

        public override List<SocialLeaderboard> SocialLeaderboards
        {
            get { return socialLeaderboards; }
        }

        private void OnRequestLeaderboardsCompleted(AGSRequestLeaderboardsResponse response)
        {
            // A second completion event after this request has finished is ignored, so
            // leaderboards are not added twice.
            if (IsComplete())
                return;

            if (response.IsError())
            {
                Complete(false);
                return;
            }

            foreach (AGSLeaderboard leaderboard in response.leaderboards)
            {
                socialLeaderboards.Add(new GCSocialLeaderboard(leaderboard));
            }

            Complete(true);
        }

        public override void Dispose()
        {
            if (isSubscribed)
                AGSLeaderboardsClient.RequestLeaderboardsCompleted -= OnRequestLeaderboardsCompleted;

            base.Dispose();
        }
    }
}
