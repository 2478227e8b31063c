/*
 * Declares, per platform, the achievement operations a provider must supply, each returning a
 * request object: opening the platform's achievement display, fetching the achievement list, and
 * setting one achievement's progress.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements.Requests;

namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements
{
    public abstract class SocialAchievementProvider<TPlatformProvider, TSettings> 
        : SocialFeatureProvider<TPlatformProvider, TSettings>
        , ISocialAchievementProvider
        where TPlatformProvider : SocialPlatformProvider<TSettings>
        where TSettings : ISocialSettings
    {
        public abstract ISocialShowAchievementsRequest ShowAchievements();
        public abstract ISocialGetAchievementsRequest GetAchievements();
        public abstract ISocialUpdateAchievementRequest Update(SocialAchievement achievement, float progress);

        protected SocialAchievementProvider(TPlatformProvider platformProvider) 
            : base(platformProvider) {}
    }
}
