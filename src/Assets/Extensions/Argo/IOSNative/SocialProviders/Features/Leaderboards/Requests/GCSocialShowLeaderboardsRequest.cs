/*
 * Opens the Game Center leaderboard UI for an authorized player and completes with true right
 * after the call.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards.Requests;

namespace Assets.Extensions.Argo.IOSNative.SocialProviders.Features.Leaderboards.Requests
{
	public class GCSocialShowLeaderboardsRequest : SocialShowLeaderboardsRequest<GCSocialLeaderboardProvider, GameCenterSocialPlatformProvider, IGameCenterSocialSettings>
	{
		public GCSocialShowLeaderboardsRequest(GCSocialLeaderboardProvider provider) : base(provider) {
			if (!IsAuthorized) {
				Complete(false);
				return;
			}
			// With exactly one configured id that leaderboard opens directly; with zero or several
			// ids the general leaderboards screen opens.
			if (Provider.PlatformProvider.Settings.LeaderBoardIDs.Count == 1)
				GameCenterManager.ShowLeaderboard(Provider.PlatformProvider.Settings.LeaderBoardIDs[0]);
			else
				GameCenterManager.ShowLeaderboards();
			Complete(true);
		}
	}
}
