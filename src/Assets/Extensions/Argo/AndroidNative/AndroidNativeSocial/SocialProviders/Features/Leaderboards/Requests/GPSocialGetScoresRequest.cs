/*
 * Builds scores from the player's score already held in a loaded GPSocialLeaderboard. It finishes
 * synchronously in the constructor and makes no call to the service.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards.Requests;

namespace Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.SocialProviders.Features.Leaderboards.Requests
{
    /// <summary>
    /// Reads the scores from the loaded board, which holds only the signed-in player's score: any
    /// other user, or a player with no score, fails the request.
    /// </summary>
    public class GPSocialGetScoresRequest : SocialGetScoresRequest<GPSocialLeaderboardProvider, GooglePlaySocialPlatformProvider, IGooglePlaySocialSettings>
    {
        private readonly List<SocialScore> scores = new List<SocialScore>();

        public GPSocialGetScoresRequest(SocialLeaderboard leaderboard, string[] userIDs, GPSocialLeaderboardProvider provider) : base(provider)
        {
            if (!IsAuthorized)
            {
                Complete(false);
                return;
            }
            // The cast throws InvalidCastException for a leaderboard that was not created by the
            // Google Play provider.
            var score = ((GPSocialLeaderboard)leaderboard).GPLeaderBoard.playerScore;
            // Each requested ID must match the loaded player's ID. For example, IDs [me, me] give
            // two copies of the same score, while [me, other] fails at the second ID and leaves
            // one score in the list. An empty array completes true with no scores.
            foreach (var userID in userIDs)
            {
                if (score == null || score.playerId != userID)
                {
                    Complete(false);
                    return;
                }
                scores.Add(new GPSocialScore(score));
            }
            Complete(true);
        }

        public override List<SocialScore> Scores
        {
            get { return scores; }
        }
    }
}
