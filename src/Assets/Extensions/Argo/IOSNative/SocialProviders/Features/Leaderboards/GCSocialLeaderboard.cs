/*
 * Wraps a Game Center leaderboard for the framework, exposing its id and the wrapped object so the
 * score request can read its cached score collection.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards;

namespace Assets.Extensions.Argo.IOSNative.SocialProviders.Features.Leaderboards
{
	public class GCSocialLeaderboard : SocialLeaderboard
	{
		private readonly GK_Leaderboard gcLeaderboard;

		public GCSocialLeaderboard(GK_Leaderboard gcLeaderboard) : base(SocialPlatformType.GameCenter) {
			this.gcLeaderboard = gcLeaderboard;
		}

		public override string LeaderboardID => gcLeaderboard.Id;
		public GK_Leaderboard GCLeaderboard => gcLeaderboard;
	}
}
