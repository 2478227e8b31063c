/*
 * Base for a request that sets achievement progress; it only ties SocialRequest to an achievement
 * provider and ISocialUpdateAchievementRequest, leaving all details to the platform subclass.
 */
namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements.Requests
{
    public abstract class SocialUpdateAchievementRequest<TProvider, TPlatformProvider, TSettings>
        : SocialRequest<TProvider, TPlatformProvider, TSettings>
        , ISocialUpdateAchievementRequest
        where TProvider : SocialAchievementProvider<TPlatformProvider, TSettings>
        where TPlatformProvider : SocialPlatformProvider<TSettings>
        where TSettings : ISocialSettings
    {
        protected SocialUpdateAchievementRequest(TProvider provider) : base(provider) {}
    }
}
