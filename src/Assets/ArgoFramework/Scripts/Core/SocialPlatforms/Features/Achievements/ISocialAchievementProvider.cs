/*
 * Achievement feature of a social platform: fetching achievements, showing them, and updating one
 * with a float progress, each returning a request object.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements.Requests;

namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements
{
	public interface ISocialAchievementProvider : ISocialFeatureProvider
	{
		ISocialGetAchievementsRequest GetAchievements ();
		ISocialShowAchievementsRequest ShowAchievements ();
		ISocialUpdateAchievementRequest Update (SocialAchievement achievement, float progress);
	}
}
