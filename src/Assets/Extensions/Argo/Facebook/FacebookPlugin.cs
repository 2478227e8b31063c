/*
 * Social plugin for Facebook: it keeps the settings given at construction and, on each call of
 * CreateSocialPlatformProvider, builds a new FBSocialPlatformProvider bound to the caller's
 * manager.
 */
namespace Assets.Extensions.Argo.Facebook
{
    using ArgoFramework.Scripts.Core.SocialPlatforms;
    using SocialProviders;
    using SocialProviders.Settings;

    public class FacebookPlugin : ISocialPlugin
    {
        /// <summary>
        /// Fixed identifier that Identifier returns.
        /// </summary>
        public const string IDENTIFIER = "FACEBOOK_ARGO_PLUGIN";

        private readonly IFBSocialSettings settings;

        public FacebookPlugin(IFBSocialSettings settings)
        {
            this.settings = settings;
        }

        public string Identifier
        {
            get { return IDENTIFIER; }
        }

        public ISocialPlatformProvider CreateSocialPlatformProvider(ISocialManager manager)
        {
            return new FBSocialPlatformProvider(manager, settings);
        }
    }
}
