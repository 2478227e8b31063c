/*
 * Achievement feature for the Google Play social provider. Each method returns a new request bound
 * to this provider. The provider also holds the achievement list that the get request loads, so
 * later get requests can reuse it.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements.Requests;
using Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.SocialProviders.Features.Achievements.Requests;

namespace Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.SocialProviders.Features.Achievements
{
    public class GPSocialAchievementProvider : SocialAchievementProvider<GooglePlaySocialPlatformProvider, IGooglePlaySocialSettings>
    {
        public GPSocialAchievementProvider(GooglePlaySocialPlatformProvider platformProvider) : base(platformProvider)
        {
        }

        /// <summary>
        /// This stays null until a get request loads successfully. A null value makes the next get
        /// request load again.
        /// </summary>
        private List<SocialAchievement> socialAchievements;

        public override ISocialShowAchievementsRequest ShowAchievements()
        {
            return new GPSocialShowAchievementsRequest(this);
        }

        public override ISocialGetAchievementsRequest GetAchievements()
        {
            return new GPSocialGetAchievementsRequest(this);
        }

        public override ISocialUpdateAchievementRequest Update(SocialAchievement achievement, float progress)
        {
            return new GPSocialUpdateAchievementRequest(achievement, progress, this);
        }

        public List<SocialAchievement> SocialAchievements
        {
            get
            {
                return socialAchievements;
            }
            set
            {
                socialAchievements = value;
            }
        }
    }
}
