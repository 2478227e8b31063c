/*
 * Base for a request that opens a platform's achievements display; it only ties SocialRequest to
 * an achievement provider and ISocialShowAchievementsRequest, adding no members.
 */
namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements.Requests
{
    public abstract class SocialShowAchievementsRequest<TProvider, TPlatformProvider, TSettings>
        : SocialRequest<TProvider, TPlatformProvider, TSettings>
        , ISocialShowAchievementsRequest
        where TProvider : SocialAchievementProvider<TPlatformProvider, TSettings>
        where TPlatformProvider : SocialPlatformProvider<TSettings>
        where TSettings : ISocialSettings
    {
        protected SocialShowAchievementsRequest(TProvider provider)
            :base(provider) {}
    }
}
