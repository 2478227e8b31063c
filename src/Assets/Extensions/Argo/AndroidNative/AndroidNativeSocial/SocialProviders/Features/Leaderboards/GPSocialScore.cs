/*
 * Wraps a plugin GPScore as a framework score, reading the player ID, value and rank from it on
 * each access rather than copying them.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards;

namespace Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.SocialProviders.Features.Leaderboards
{
    public class GPSocialScore : SocialScore
    {
        private readonly GPScore score;

        public GPSocialScore(GPScore score) : base(SocialPlatformType.GooglePlay)
        {
            this.score = score;
        }

        public override string UserID
        {
            get { return score.playerId; }
        }

        public override long Value
        {
            get { return score.score; }
        }

        /// <summary>
        /// The rank is whatever the plugin stored; this class does not compute or check it.
        /// </summary>
        public override int Rank
        {
            get { return score.rank; }
        }
    }
}
