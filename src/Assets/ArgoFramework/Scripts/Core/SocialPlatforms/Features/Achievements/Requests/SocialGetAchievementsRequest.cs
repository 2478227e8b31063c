/*
 * Base for a request that fetches achievements through an achievement provider; a platform
 * subclass supplies the list in SocialAchievements.
 */
using System.Collections.Generic;

namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements.Requests
{
    public abstract class SocialGetAchievementsRequest<TProvider, TPlatformProvider, TSettings>
        : SocialRequest<TProvider, TPlatformProvider, TSettings>
        , ISocialGetAchievementsRequest
        where TProvider : SocialAchievementProvider<TPlatformProvider, TSettings>
        where TPlatformProvider : SocialPlatformProvider<TSettings>
        where TSettings : ISocialSettings
    {
        /// <summary>
        /// What this returns before the request has completed is left to the subclass.
        /// </summary>
        public abstract List<SocialAchievement> SocialAchievements { get; }

        protected SocialGetAchievementsRequest(TProvider provider)
            :base(provider) {}
    }
}
