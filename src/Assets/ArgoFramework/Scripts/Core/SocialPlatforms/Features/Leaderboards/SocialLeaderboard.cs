/*
 * Platform-independent leaderboard, identified by the platform's LeaderboardID.
 */
namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards
{
    public abstract class SocialLeaderboard : SocialItem
    {
        public abstract string LeaderboardID { get; }

        protected SocialLeaderboard(SocialPlatformType platformType)
            :base(platformType) {}
    }
}
