/*
 * Submits a score to one GameCircle leaderboard and completes when the client reports a submit
 * result for that leaderboard, succeeding when the response carries no error. Without
 * authorization it fails before anything is subscribed or sent.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards.Requests;

namespace Assets.Extensions.Argo.Amazon.SocialProviders.Features.Leaderboards.Requests
{
    public class GCSocialUpdateScoreRequest :
        SocialUpdateScoreRequest<GCSocialLeaderboardProvider, GameCircleSocialPlatformProvider,
            IGameCircleSocialSettings>
    {
        /// <summary>
        /// Marks that the handler was attached, so Dispose detaches only what the constructor
        /// added.
        /// </summary>
        private bool isSubscribed;
        private readonly string submittedLeaderboardID;

        public GCSocialUpdateScoreRequest(string leaderboardID, long value, GCSocialLeaderboardProvider provider) :
            base(provider)
        {
            if (!IsAuthorized)
            {
                Complete(false);
                return;
            }

            // Kept for matching responses, because the submit-completed event is shared by every
            // score submission.
            submittedLeaderboardID = leaderboardID;
            AGSLeaderboardsClient.SubmitScoreCompleted += onScoreSubmited;
            isSubscribed = true;

            AGSLeaderboardsClient.SubmitScore(leaderboardID, value);
        }

        private void onScoreSubmited(AGSSubmitScoreResponse response)
        {
            // Only a submit response for this request's leaderboard completes this request.
            if (response.leaderboardId != submittedLeaderboardID)
                return;
            Complete(!response.IsError());
        }

        public override void Dispose()
        {
            base.Dispose();
            if (isSubscribed)
                AGSLeaderboardsClient.SubmitScoreCompleted -= onScoreSubmited;
        }
    }
}
