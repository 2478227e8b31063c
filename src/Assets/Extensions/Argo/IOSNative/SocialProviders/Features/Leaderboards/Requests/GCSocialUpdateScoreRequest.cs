/*
 * Reports a score to one Game Center leaderboard and completes with the success flag of the next
 * score-submitted event; Dispose removes the handler if it was attached.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards.Requests;

namespace Assets.Extensions.Argo.IOSNative.SocialProviders.Features.Leaderboards.Requests
{
	public class GCSocialUpdateScoreRequest : SocialUpdateScoreRequest<GCSocialLeaderboardProvider, GameCenterSocialPlatformProvider, IGameCenterSocialSettings>
	{
		/// <summary>
		/// Stays false on the unauthorized path, where no handler is added.
		/// </summary>
		private readonly bool isSubscribed;

		public GCSocialUpdateScoreRequest(string leaderboardID, long value, GCSocialLeaderboardProvider provider) : base(provider) {
			if (!IsAuthorized) {
				Complete(false);
				return;
			}

			GameCenterManager.OnScoreSubmitted += OnScoreSubmited;
			isSubscribed = true;

			GameCenterManager.ReportScore(value, leaderboardID);
		}

		private void OnScoreSubmited(ISN_Result isnResult) {
			Complete(isnResult.IsSucceeded);
		}

		public override void Dispose() {
			base.Dispose();
			if (isSubscribed) {
				GameCenterManager.OnScoreSubmitted -= OnScoreSubmited;
			}
		}
	}
}
