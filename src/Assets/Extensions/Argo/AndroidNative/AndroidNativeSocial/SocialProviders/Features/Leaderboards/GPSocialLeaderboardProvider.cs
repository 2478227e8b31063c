/*
 * Routes Google Play leaderboard operations to request classes. Each call creates a new request
 * bound to this provider, so every request carries its own state and event subscriptions.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards.Requests;
using Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.SocialProviders.Features.Leaderboards.Requests;

namespace Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.SocialProviders.Features.Leaderboards
{
    /// <summary>
    /// Loads the boards and the player's scores, shows the boards and submits scores; scores by rank are not offered (null request fails).
    /// </summary>
    public class GPSocialLeaderboardProvider : SocialLeaderboardProvider<GooglePlaySocialPlatformProvider, IGooglePlaySocialSettings>
    {
        public GPSocialLeaderboardProvider(GooglePlaySocialPlatformProvider platformProvider) : base(platformProvider)
        {
        }

        public override ISocialGetLeaderboardsRequest GetLeaderboards()
        {
            return new GPSocialGetLeaderboardsRequest(this);
        }

        public override ISocialShowLeaderboardsRequest ShowLeaderboards()
        {
            return new GPSocialShowLeaderboardsRequest(this);
        }

        /// <summary>
        /// The leaderboard must be a GPSocialLeaderboard, because the request casts it to reach the
        /// loaded board.
        /// </summary>
        public override ISocialGetScoresRequest GetScores(SocialLeaderboard leaderboard, string[] userIds)
        {
            return new GPSocialGetScoresRequest(leaderboard, userIds, this);
        }

        /// <summary>
        /// Returns null for every range, so callers must check the result before using it.
        /// </summary>
        public override ISocialGetScoresRequest GetScores(SocialLeaderboard leaderboard, int from, int count)
        {
            return null;
        }

        /// <summary>
        /// The ID is sent as given; it is not looked up in the configured LeaderBoardIDs.
        /// </summary>
        public override ISocialUpdateScoreRequest UpdateScore(string leaderboardID, long value)
        {
            return new GPSocialUpdateScoreRequest(leaderboardID, value, this);
        }
    }
}
