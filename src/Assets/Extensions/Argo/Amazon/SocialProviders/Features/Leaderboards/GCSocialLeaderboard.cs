/*
 * Wraps a GameCircle leaderboard record as a framework leaderboard tagged with the GameCircle
 * platform type, taking its ID from the record's id and exposing the record itself for
 * GameCircle-specific use.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards;

namespace Assets.Extensions.Argo.Amazon.SocialProviders.Features.Leaderboards
{
    public class GCSocialLeaderboard : SocialLeaderboard
    {
        private readonly AGSLeaderboard leaderboard;

        public GCSocialLeaderboard(AGSLeaderboard leaderboard) : base(SocialPlatformType.GameCircle)
        {
            this.leaderboard = leaderboard;
        }

        public override string LeaderboardID
        {
            get { return leaderboard.id; }
        }

        public AGSLeaderboard Leaderboard
        {
            get { return leaderboard; }
        }
    }
}
