/*
 * Builds one template per configured achievement id and stores them in the plugin settings. It
 * then keeps a list of framework achievements, refilled whenever Game Center reports a successful
 * load. A nullable flag has three states: null before any load event, then true or false after the
 * latest one. The requests returned by the factory methods read that flag, the list and
 * OnAchievementsLoaded to learn when the data is ready.
 */
using System;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements.Requests;
using Assets.Extensions.Argo.IOSNative.SocialProviders.Features.Achievements.Requests;

namespace Assets.Extensions.Argo.IOSNative.SocialProviders.Features.Achievements
{
	public class GCSocialAchievementProvider : SocialAchievementProvider<GameCenterSocialPlatformProvider, IGameCenterSocialSettings>
	{
		/// <summary>
		/// Null until the first load event, and the get request waits on the event while it is
		/// null.
		/// </summary>
		private bool? isAchievementsLoaded;
		private readonly List<SocialAchievement> achievements = new List<SocialAchievement>();
		public event Action OnAchievementsLoaded;

		public GCSocialAchievementProvider(GameCenterSocialPlatformProvider platformProvider) : base(platformProvider) {
			// Turns on the plugin's achievement setting and replaces its achievement list with one
			// template per id from the platform settings.
			IOSNativeSettings.Instance.UsePPForAchievements = true;
			IOSNativeSettings.Instance.Achievements = generateAchievements(platformProvider.Settings.AchievementsIDs);
			GameCenterManager.OnAchievementsLoaded += onAchievementsLoaded;
		}

		public override ISocialShowAchievementsRequest ShowAchievements() {
			return new GCSocialShowAchievementsRequest(this);
		}

		public override ISocialGetAchievementsRequest GetAchievements() {
			return new GCSocialGetAchievementsRequest(this);
		}

		public override ISocialUpdateAchievementRequest Update(SocialAchievement achievement, float progress) {
			return new GCSocialUpdateAchievementRequest(achievement, progress, this);
		}

		private void onAchievementsLoaded(ISN_Result result) {
			// Each successful load replaces the list, so a repeated load event adds no duplicates.
			isAchievementsLoaded = result.IsSucceeded;

			if (isAchievementsLoaded.Value) {
				Achievements.Clear();
				foreach (var achievement in GameCenterManager.Achievements) {
					Achievements.Add(new GCSocialAchievement(achievement));
				}
			}

			// Raised on failure too, so waiting requests finish and see the flag set to false.
			OnAchievementsLoaded?.Invoke();
		}

		private static List<GK_AchievementTemplate> generateAchievements(IEnumerable<string> ids) {
			var achievements = new List<GK_AchievementTemplate>();
			foreach (var achievementId in ids) {
				achievements.Add(new GK_AchievementTemplate { Id = achievementId });
			}
			return achievements;
		}

		public bool? IsAchievementsLoaded => isAchievementsLoaded;

		public List<SocialAchievement> Achievements => achievements;
	}
}
