/*
 * Loads info for every leaderboard id in the settings, one native call per id, and collects a
 * wrapper for each reply. A countdown of outstanding replies decides completion. The first failed
 * reply completes with false, and success comes only when the count reaches zero. Replies after
 * completion are ignored, and Dispose detaches the handler if it was attached.
 */
using System.Collections.Generic;
using Assets.Extensions.Argo.IOSNative.SocialProviders.Features.Leaderboards;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards.Requests;

namespace Assets.Extensions.Argo.IOSNative.SocialProviders.Features.Leaderboards.Requests
{
	public class GCSocialGetLeaderboardsRequest : SocialGetLeaderboardsRequest<GCSocialLeaderboardProvider, GameCenterSocialPlatformProvider, IGameCenterSocialSettings>
	{
		/// <summary>
		/// Starts at the number of configured ids; with three ids, three successful replies bring
		/// it to zero and complete the request.
		/// </summary>
		private int notLoaded;
		private bool isSubscribed;
		private readonly List<SocialLeaderboard> socialLeaderboards = new List<SocialLeaderboard>();

		public GCSocialGetLeaderboardsRequest(GCSocialLeaderboardProvider provider) : base(provider) {
			if (!IsAuthorized) {
				Complete(false);
				return;
			}

			GameCenterManager.OnLeadrboardInfoLoaded += onLeadrboardInfoLoaded;
			isSubscribed = true;
			notLoaded = Provider.PlatformProvider.Settings.LeaderBoardIDs.Count;

			foreach (var leaderboardID in Provider.PlatformProvider.Settings.LeaderBoardIDs) {
				GameCenterManager.LoadLeaderboardInfo(leaderboardID);
			}

		}

		private void onLeadrboardInfoLoaded(GK_LeaderboardResult isnPlayerScoreLoadedResult) {

			// Skips replies that arrive after the request has completed, such as those that follow
			// an earlier failure.
			if (IsComplete()) {
				return;
			}
			notLoaded -= 1;
			if (isnPlayerScoreLoadedResult.IsFailed) {
				Complete(false);
				return;
			}

			socialLeaderboards.Add(new GCSocialLeaderboard(GameCenterManager.GetLeaderboard(isnPlayerScoreLoadedResult.Leaderboard.Id)));


			if (notLoaded > 0) {
				return;
			}

			Complete(true);
		}

		public override List<SocialLeaderboard> SocialLeaderboards => socialLeaderboards;

		public override void Dispose() {
			base.Dispose();
			if (isSubscribed) {
				GameCenterManager.OnLeadrboardInfoLoaded -= onLeadrboardInfoLoaded;
			}
		}
	}
}
