/*
 * Builds the four Google Play feature providers once, in the constructor. Each is given this
 * platform provider, so its requests can reach the settings and CurrentUser. The feature
 * properties return those same instances for the platform provider's whole lifetime, which lets
 * state such as a loaded catalogue or subscriptions stay with one object per feature.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Posts;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users;
using Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.SocialProviders.Features.Achievements;
using Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.SocialProviders.Features.Leaderboards;
using Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.SocialProviders.Features.Posts;
using Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.SocialProviders.Features.Users;

namespace Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.SocialProviders
{
    /// <summary>
    /// Google Play Games in the shared layer: one provider per feature.
    /// </summary>
    public class GooglePlaySocialPlatformProvider : SocialPlatformProvider<IGooglePlaySocialSettings>
    {
        /// <summary>
        /// Readonly and set only in the constructor, so each feature property returns the same
        /// non-null instance on every read.
        /// </summary>
        private readonly GPSocialUsersProvider usersProvider;
        private readonly GPSocialAchievementProvider achievementProvider;
        private readonly GPSocialLeaderboardProvider leaderboardProvider;
        private readonly GPSocialPostProvider postProvider;

        public GooglePlaySocialPlatformProvider(ISocialManager manager, IGooglePlaySocialSettings settings)
            : base(manager, settings, SocialPlatformType.GooglePlay)
        {
            usersProvider = new GPSocialUsersProvider(this);
            achievementProvider = new GPSocialAchievementProvider(this);
            leaderboardProvider = new GPSocialLeaderboardProvider(this);
            postProvider = new GPSocialPostProvider(this);
        }

        /// <summary>
        /// The properties return the shared interfaces. Code that needs Google Play members has to
        /// cast, as the score and achievement requests do with the objects they receive.
        /// </summary>
        public override ISocialUsersProvider SocialUsersProvider
        {
            get { return usersProvider; }
        }

        public override ISocialAchievementProvider SocialAchievementProvider
        {
            get { return achievementProvider; }
        }

        public override ISocialLeaderboardProvider SocialLeaderboardProvider
        {
            get { return leaderboardProvider; }
        }

        public override ISocialPostProvider SocialPostProvider
        {
            get { return postProvider; }
        }
    }
}
