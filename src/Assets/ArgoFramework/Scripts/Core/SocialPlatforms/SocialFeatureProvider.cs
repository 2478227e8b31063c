/*
 * Shared base for each feature provider on a platform: it holds the platform provider passed in at
 * construction and derives authorization from it. The platform provider's CurrentUser is the
 * single shared sign-in state.
 */
using Assets.ArgoFramework.Scripts.Core.SyncCodes;

namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms
{
    public abstract class SocialFeatureProvider<TPlatformProvider, TSettings> 
        : ISocialFeatureProvider
        where TPlatformProvider: SocialPlatformProvider<TSettings>
        where TSettings: ISocialSettings
    {
        private readonly TPlatformProvider platformProvider;

        protected SocialFeatureProvider(TPlatformProvider platformProvider)
        {
            this.platformProvider = platformProvider;
        }

        public TPlatformProvider PlatformProvider
        {
            get { return platformProvider; }
        }

        /// <summary>
        /// True exactly when the platform provider has a current user, so clearing CurrentUser
        /// signs out every feature of that platform at once.
        /// </summary>
        public bool IsAuthorized
        {
            get
            {
                return PlatformProvider.CurrentUser != null;
            }
        }
    }
}
