/*
 * Builds the GameCircle platform provider, creating one provider each for users, achievements,
 * leaderboards and posts and returning them through the framework's provider properties. Each
 * feature provider gets this instance so its requests can reach the settings and the authorization
 * state.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Posts;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users;
using Assets.Extensions.Argo.Amazon.SocialProviders.Features.Achievements;
using Assets.Extensions.Argo.Amazon.SocialProviders.Features.Leaderboards;
using Assets.Extensions.Argo.Amazon.SocialProviders.Features.Posts;
using Assets.Extensions.Argo.Amazon.SocialProviders.Features.Users;
using Assets.ArgoFramework.Scripts.Core.Singletons;

namespace Assets.Extensions.Argo.Amazon.SocialProviders
{
    public class GameCircleSocialPlatformProvider : SocialPlatformProvider<IGameCircleSocialSettings>
    {
        /// <summary>
        /// Each feature provider is created once in the constructor and returned by the matching
        /// property for this provider's lifetime.
        /// </summary>
        private readonly GCSocialUsersProvider gcSocialUsersProvider;
        private readonly GCSocialAchievementProvider gcSocialAchievementProvider;
        private readonly GCSocialLeaderboardProvider gcSocialLeaderboardProvider;
        private readonly GCSocialPostProvider gcSocialPostProvider;

        public GameCircleSocialPlatformProvider(ISocialManager manager,
            IGameCircleSocialSettings gameCircleSocialSettings) : base(manager, gameCircleSocialSettings,
            SocialPlatformType.GameCircle)
        {
            gcSocialAchievementProvider = new GCSocialAchievementProvider(this);
            // The users provider attaches its GameCircle client event handlers in its constructor,
            // so sign-in events are tracked from the moment this provider exists.
            gcSocialUsersProvider = new GCSocialUsersProvider(this);
            gcSocialLeaderboardProvider = new GCSocialLeaderboardProvider(this);
            gcSocialPostProvider = new GCSocialPostProvider(this);
            // The string is thrown away; the line is there only to access
            // GameCircleSingleton.Instance, whose Init adds the GameCircleManager component.
            GameCircleSingleton.Instance.ToString();
        }

        #region Implementation of SocialPlatformProvider<out IGameCircleSocialSettings>

        public override ISocialUsersProvider SocialUsersProvider
        {
            get { return gcSocialUsersProvider; }
        }

        public override ISocialAchievementProvider SocialAchievementProvider
        {
            get { return gcSocialAchievementProvider; }
        }

        public override ISocialLeaderboardProvider SocialLeaderboardProvider
        {
            get { return gcSocialLeaderboardProvider; }
        }

        public override ISocialPostProvider SocialPostProvider
        {
            get { return gcSocialPostProvider; }
        }

        #endregion
    }
}
