/*
 * Answers with the provider's shared achievement list. It completes at once when a load result
 * already exists and otherwise waits for the provider's next load event.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements.Requests;

namespace Assets.Extensions.Argo.IOSNative.SocialProviders.Features.Achievements.Requests
{
	public class GCSocialGetAchievementsRequest : SocialGetAchievementsRequest<GCSocialAchievementProvider, GameCenterSocialPlatformProvider, IGameCenterSocialSettings>
	{
		public GCSocialGetAchievementsRequest(GCSocialAchievementProvider provider) : base(provider) {
			if (!IsAuthorized) {
				Complete(false);
				return;
			}

			// Null means no load result yet; a stored false completes right away as a failure.
			if (!Provider.IsAchievementsLoaded.HasValue) {
				Provider.OnAchievementsLoaded += onAchievementsLoaded;
				return;
			}

			complete();
		}

		private void onAchievementsLoaded() {
			// Unsubscribes so that a later reload does not call Complete again.
			Provider.OnAchievementsLoaded -= onAchievementsLoaded;
			complete();
		}

		private void complete() {
			Complete(Provider.IsAchievementsLoaded == true);
		}

		public override List<SocialAchievement> SocialAchievements => Provider.Achievements;
	}
}
