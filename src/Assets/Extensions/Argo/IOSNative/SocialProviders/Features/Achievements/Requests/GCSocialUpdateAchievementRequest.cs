/*
 * Submits a progress value for one achievement to Game Center and completes with the success flag
 * of the next achievement progress event.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements.Requests;

namespace Assets.Extensions.Argo.IOSNative.SocialProviders.Features.Achievements.Requests
{
	public class GCSocialUpdateAchievementRequest : SocialUpdateAchievementRequest<GCSocialAchievementProvider, GameCenterSocialPlatformProvider, IGameCenterSocialSettings>
	{
		/// <summary>
		/// Set only when the handler was attached, so Dispose detaches it only then; the
		/// unauthorized or null-achievement path never subscribes.
		/// </summary>
		private readonly bool isSubscribed;

		public GCSocialUpdateAchievementRequest(SocialAchievement achievement, float progress, GCSocialAchievementProvider provider) : base(provider) {
			if (!IsAuthorized || achievement == null) {
				Complete(false);
				return;
			}


			// Subscribes before submitting so that the result event is caught.
			GameCenterManager.OnAchievementsProgress += onAchievementsProgress;
			isSubscribed = true;

			GameCenterManager.SubmitAchievement(progress, achievement.ID);
		}

		private void onAchievementsProgress(ISN_Result isnResult) {
			Complete(isnResult.IsSucceeded);
		}

		public override void Dispose() {
			base.Dispose();
			if (isSubscribed) {
				GameCenterManager.OnAchievementsProgress -= onAchievementsProgress;
			}
		}
	}
}
