/*
 * Adapts a Game Center score to the framework score type, reading the leaderboard id, player id,
 * long value and rank from the wrapped score on each access.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards;
using Assets.Extensions.Argo.IOSNative.SocialProviders.Features.Leaderboards;

namespace Assets.Extensions.Argo.IOSNative.SocialProviders.Features.Leaderboards
{
	public class GCSocialScore : SocialScore
	{
		private readonly GK_Score gcScore;

		public GCSocialScore(GK_Score gcScore) : base(SocialPlatformType.GameCenter) {
			this.gcScore = gcScore;
		}

		public virtual string LeaderboardID => gcScore.LeaderboardId;

		public override string UserID => gcScore.PlayerId;

		public override long Value => gcScore.LongScore;

		public override int Rank => gcScore.Rank;
	}
}
