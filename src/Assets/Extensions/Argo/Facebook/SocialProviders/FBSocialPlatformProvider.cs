/*
 * Wraps FBHelper as a social platform provider that hands out feature providers for users,
 * achievements, leaderboards and posts. The constructor starts FBHelper initialization. Its
 * completion callback marks the provider as initialized, requests the logged-in user, runs the
 * OnInited subscribers and then asks for deferred app link data. Assigning CurrentUser drives the
 * follow-up work: a non-null user triggers loading of app requests for the settings' handler, and
 * the settings' score manager is told about every change.
 */
namespace Assets.Extensions.Argo.Facebook.SocialProviders
{
    using ArgoFramework.Scripts.Core.SocialPlatforms;
    using ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements;
    using ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards;
    using ArgoFramework.Scripts.Core.SocialPlatforms.Features.Posts;
    using ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users;
    using Settings;
    using SocialProviders.Features.Achievements;
    using SocialProviders.Features.Leaderboards;
    using SocialProviders.Features.Posts;
    using SocialProviders.Features.Users;

    public class FBSocialPlatformProvider : SocialPlatformProvider<IFBSocialSettings>
    {
        private readonly FBSocialUsersProvider fbSocialUsersProvider;
        private readonly FBSocialAchievementProvider fbSocialAchievementProvider;
        private readonly FBSocialLeaderboardProvider fbSocialLeaderboardProvider;
        private readonly FBSocialPostProvider fbSocialPostProvider;

        private bool isInited;
        /// <summary>
        /// Holds the OnInited subscribers; it is invoked only from the init callback.
        /// </summary>
        private System.Action arr;


        public FBSocialPlatformProvider(ISocialManager manager, IFBSocialSettings settings)
            : base(manager, settings, SocialPlatformType.Facebook)
        {
            // All four feature providers are built here, before FBHelper.Init, so the provider
            // properties below never return null, even before initialization finishes.
            this.fbSocialAchievementProvider = new FBSocialAchievementProvider(this);
            this.fbSocialUsersProvider = new FBSocialUsersProvider(this);
            this.fbSocialLeaderboardProvider = new FBSocialLeaderboardProvider(this);
            this.fbSocialPostProvider = new FBSocialPostProvider(this);


            FBHelper.Init(
                settings,
                () =>
                {
                    this.isInited = true;

                    // Only an existing login is picked up here. CurrentUser is assigned in the
                    // GetUser callback, and that assignment sets off app request loading through
                    // the setter.
                    if (FBHelper.IsLoggedIn)
                    {
                        FBHelper.GetUser(
                            "me",
                            (user) =>
                            {
                                this.CurrentUser = user;
                            });
                    }

                    // Subscribers run right after the user request is issued, which is not
                    // necessarily after CurrentUser has been set. Handlers added after this point
                    // are never called, so callers should check IsInited first.
                    if (this.arr != null)
                        this.arr();

                    FBHelper.FetchDeferredAppLinkData(
                        (result) =>
                        {
                            // Nothing is forwarded when the link data is null or empty, or when
                            // the settings have no handler.
                            if (!string.IsNullOrEmpty(result) && this.Settings.AppLinkHandler != null)
                                this.Settings.AppLinkHandler.HandleDeferredAppLink(result);
                        }
                    );
                },
                this.onHideUnity
            );
        }

        /// <summary>
        /// Subscribing only adds to arr, the delegate that the init callback invokes.
        /// </summary>
        public event System.Action OnInited
        {
            add {
                this.arr += value;
            }
            remove {
                this.arr -= value;
            }
        }

        private void onHideUnity(bool isUnityShown)
        {
        }

        public override ISocialUsersProvider SocialUsersProvider
        {
            get {
                return this.fbSocialUsersProvider;
            }
        }

        public override ISocialAchievementProvider SocialAchievementProvider
        {
            get
            {
                return this.fbSocialAchievementProvider;
            }
        }

        public override ISocialLeaderboardProvider SocialLeaderboardProvider
        {
            get
            {
                return this.fbSocialLeaderboardProvider;
            }
        }

        public override ISocialPostProvider SocialPostProvider
        {
            get
            {
                return this.fbSocialPostProvider;
            }
        }

        public bool IsInited
        {
            get {
                return this.isInited;
            }
        }

        public override SocialUser CurrentUser
        {
            get
            {
                return base.CurrentUser;
            }
            set
            {
                base.CurrentUser = value;

                // Setting a null user skips app request loading but still notifies the score
                // manager below.
                if (value != null)
                {
                    FBHelper.LoadAppRequests(
                        (result) =>
                        {
                            // A null result or a missing handler means the requests are dropped
                            // without notice.
                            if (result != null && this.Settings.AppRequestHandler != null)
                                this.Settings.AppRequestHandler.HandleAppRequests(result);
                        }
                    );
                }

                if (this.Settings.ScoreManager != null)
                    this.Settings.ScoreManager.OnUserChanged(value);
            }
        }
    }
}
