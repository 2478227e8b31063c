/*
 * Achievements are either incremental or not.
 */
namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements
{
	public enum AchievementType
	{
		NotIncremental,
		Incremental
	}
}
