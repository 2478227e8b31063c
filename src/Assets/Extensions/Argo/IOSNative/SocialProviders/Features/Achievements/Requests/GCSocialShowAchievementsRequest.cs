/*
 * Opens the Game Center achievements screen for an authorized player and completes with true
 * straight after the call, without waiting for the screen to close.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements.Requests;

namespace Assets.Extensions.Argo.IOSNative.SocialProviders.Features.Achievements.Requests
{
	public class GCSocialShowAchievementsRequest : SocialShowAchievementsRequest<GCSocialAchievementProvider, GameCenterSocialPlatformProvider, IGameCenterSocialSettings>
	{
		public GCSocialShowAchievementsRequest(GCSocialAchievementProvider provider) : base(provider) {
			if (!IsAuthorized) {
				Complete(false);
				return;
			}

			GameCenterManager.ShowAchievements();

			Complete(true);
		}
	}
}
