/*
 * Hands out Game Center leaderboard requests; each method builds a new request for this provider,
 * and that request's constructor starts the work.
 */
using Assets.Extensions.Argo.IOSNative.SocialProviders.Features.Leaderboards.Requests;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards.Requests;

namespace Assets.Extensions.Argo.IOSNative.SocialProviders.Features.Leaderboards
{
	public class GCSocialLeaderboardProvider : SocialLeaderboardProvider<GameCenterSocialPlatformProvider, IGameCenterSocialSettings>
	{

		public GCSocialLeaderboardProvider(GameCenterSocialPlatformProvider platformProvider) : base(platformProvider) {
		}

		public override ISocialGetLeaderboardsRequest GetLeaderboards() {
			return new GCSocialGetLeaderboardsRequest(this);
		}

		public override ISocialShowLeaderboardsRequest ShowLeaderboards() {
			return new GCSocialShowLeaderboardsRequest(this);
		}
		/// <summary>
		/// Looks scores up by player id in the leaderboard's already cached all-time global scores,
		/// with no load call.
		/// </summary>
		public override ISocialGetScoresRequest GetScores(SocialLeaderboard leaderboard, string[] userIds) {
			return new GCSocialGetScoresRequest(leaderboard, userIds, this);
		}

		/// <summary>
		/// Loads count scores starting at rank from; for example from 1 and count 10 asks for ranks
		/// 1 to 10.
		/// </summary>
		public override ISocialGetScoresRequest GetScores(SocialLeaderboard leaderboard, int from, int count) {
			return new GCSocialGetScoresRequest(leaderboard, from, count, this);
		}


		public override ISocialUpdateScoreRequest UpdateScore(string leaderboardID, long value) {
			return new GCSocialUpdateScoreRequest(leaderboardID, value, this);
		}
	}
}
