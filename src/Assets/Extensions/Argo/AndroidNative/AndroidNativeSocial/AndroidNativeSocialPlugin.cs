/*
 * Social platform plugin for the framework. It keeps the Google Play social settings it is built
 * with and passes them, together with the social manager, to each platform provider it creates. It
 * reports a fixed identifier and also exposes the settings directly.
 */
using Assets.ArgoFramework.Scripts.Core.Plugins;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;
using Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.SocialProviders;

namespace Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial
{
    public class AndroidNativeSocialPlugin : IPlugin, ISocialPlugin
    {
        #region Public Methods

        public const string IDENTIFIER = "ANDROID_NATIVE_DRAVONEX_PLUGIN";

        private readonly IGooglePlaySocialSettings socialSettings;

        public AndroidNativeSocialPlugin(IGooglePlaySocialSettings socialSettings)
        {
            this.socialSettings = socialSettings;
        }

        /// <summary>
        /// Each call builds a new provider for the given manager, and every provider shares the
        /// same settings object.
        /// </summary>
        ISocialPlatformProvider ISocialPlugin.CreateSocialPlatformProvider(ISocialManager manager)
        {
            return new GooglePlaySocialPlatformProvider(manager, socialSettings);
        }
        #endregion

        #region IPlugin implementation

        public string Identifier
        {
            get
            {
                return IDENTIFIER;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// This returns the same settings instance that is passed to every provider this plugin
        /// creates.
        /// </summary>
        public IGooglePlaySocialSettings SocialSettings
        {
            get
            {
                return socialSettings;
            }
        }
        #endregion
    }
}
