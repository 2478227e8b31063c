/*
 * Wraps a plugin GPLeaderBoard as a framework leaderboard, exposing its id and the raw board for
 * score reads specific to Google Play.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards;

namespace Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.SocialProviders.Features.Leaderboards
{
    public class GPSocialLeaderboard : SocialLeaderboard
    {
        /// <summary>
        /// Not null-checked; a null board makes LeaderboardID throw NullReferenceException.
        /// </summary>
        private readonly GPLeaderBoard leaderboard;

        public GPSocialLeaderboard(GPLeaderBoard leaderboard) : base(SocialPlatformType.GooglePlay)
        {
            this.leaderboard = leaderboard;
        }

        public override string LeaderboardID
        {
            get { return leaderboard.id; }
        }

        /// <summary>
        /// Score lookups read the player's score loaded with the board.
        /// </summary>
        public GPLeaderBoard GPLeaderBoard
        {
            get { return leaderboard; }
        }
    }
}
