/*
 * Platform-independent entry on a leaderboard: one user's score value and rank.
 */
namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards
{
    public abstract class SocialScore : SocialItem
    {
        public abstract long Value { get; }
        public abstract string UserID { get; }
        public abstract int Rank { get; }

        protected SocialScore(SocialPlatformType platformType)
            :base(platformType) {}
    }
}
