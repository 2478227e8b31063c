/*
 * Wraps a Game Center achievement template as a framework SocialAchievement, reading its id and
 * progress from the template on each access.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements;

namespace Assets.Extensions.Argo.IOSNative.SocialProviders.Features.Achievements
{
	public class GCSocialAchievement : SocialAchievement
	{
		private readonly GK_AchievementTemplate achievementTemplate;

		public GCSocialAchievement(GK_AchievementTemplate achievementTemplate) : base(SocialPlatformType.GameCenter) {
			this.achievementTemplate = achievementTemplate;
		}

		public override string ID => achievementTemplate.Id;

		/// <summary>
		/// Every achievement is reported as incremental, whatever the template holds.
		/// </summary>
		public override AchievementType Type => AchievementType.Incremental;

		public override float Progress => achievementTemplate.Progress;
	}
}
