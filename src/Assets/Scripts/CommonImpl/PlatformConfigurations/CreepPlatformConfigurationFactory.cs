/*
 * Chooses the bundle identifier and the set of service plugins for each build platform.
 * GetPlatformConfiguration takes a PlatformType and returns a PlatformConfiguration holding a
 * bundle id and an array of plugins, each built with its own settings object. iOS, Google Play and
 * Amazon each get a store or native layer, notifications, analytics, several ad networks, a
 * variable server and a cloud service. Every other platform gets only Facebook, analytics with
 * enable set to false, the variable server and the cloud service.
 */
using Assets.ArgoFramework.Scripts.Core.PlatformConfigurations;
using Assets.ArgoFramework.Scripts.Core.Plugins;

using Assets.Extensions.Argo.Facebook;
using Assets.Extensions.Argo.AdMob;
using Assets.Extensions.Argo.AndroidNative.AndroidCommon;
using Assets.Extensions.Argo.Amazon;
using Assets.Extensions.Argo.GameAnalytics;
using Assets.Extensions.Argo.IOSNative;
using Assets.Extensions.Argo.AndroidNative.AndroidNativeBilling;
using Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial;
using Assets.Extensions.Argo.AndroidNative.AndroidNativeNotifications;
using Assets.Extensions.Argo.UnityAds;
using Assets.Extensions.Argo.Chartboost;
using Assets.Extensions.Argo.ArgoVarServer;
using Assets.Extensions.Argo.Vungle;
using Assets.Extensions.Argo.AppLovin;
using Assets.Extensions.Argo.AzureService;

using Assets.Scripts.CommonImpl.Ads.Types;
using Assets.Scripts.CommonImpl.Analytics.Types;
using Assets.Scripts.CommonImpl.Billing.Types;
using Assets.Scripts.CommonImpl.Notifications.Types;
using Assets.Scripts.CommonImpl.SocialPlatforms.Types;
using Assets.Scripts.CommonImpl.VarServers.Types;
using Assets.Scripts.CommonImpl.AzureService;

namespace Assets.Scripts.CommonImpl.PlatformConfigurations
{
    /// <summary>
    /// Stateless. Each call builds a new configuration and new plugin and settings instances.
    /// </summary>
    public class CreepPlatformConfigurationFactory : IPlatformConfigurationFactory
    {
        #region private

        /// <summary>
        /// This bundle id is shared by the iOS, Google Play and fallback configurations.
        /// </summary>
        private const string _BUNDLE_ID         = "com.examplestudio.defendtheplanet";
        private const string _AMAZON_SUFFIX     = "_amz";
        /// <summary>
        /// Used only by the Amazon configuration.
        /// </summary>
        private const string _AMAZON_BUNDLE_ID  = "com.examplestudio.defendtheplanet_amz";

        #endregion

        #region IPlatformConfigurationFactory implementation

        /// <summary>
        /// Branches on the platform. Unknown platforms fall through to the reduced default list,
        /// not an error.
        /// </summary>
        public PlatformConfiguration GetPlatformConfiguration(PlatformType platformType)
        {
            switch (platformType)
            {
                // On iOS, billing, the social platform and notifications are all passed to a
                // single IOSNativePlugin, not to separate plugins.
                case PlatformType.IOS:
                    return new PlatformConfiguration(
                        bundleIdentifier: _BUNDLE_ID,
                        plugins: new IPlugin[]
                            {
                                new IOSNativePlugin(new CreepIOSBillingSetting(), new CreepGameCenterSocialSettings(), new CreepIOSNotificationSettings()),
                                new FacebookPlugin(new CreepFacebookSocialSettings()),
                                new GameAnalyticsPlugin(new CreepGameAnalyticsSettings(enable: true)),
                                new AdMobPlugin(new CreepGAdsSettings()),
                                new ChartboostPlugin(new CreepCAdsSettings()),
                                new VunglePlugin(new CreepVAdsSettings()),
                                new AppLovinPlugin(new CreepALAdsSettings()),
                                new UnityAdsPlugin(new CreepUAAdsSettings()),
                                new ArgoVarServerPlugin(new CreepArgoVarServerSettings()),
                                new AzureServicePlugin(new CreepAzureServiceSettings())
                            }
                        );
                // Google Play splits billing, social and notifications into separate Android
                // native plugins, with AndroindCommonPlugin listed first. The social settings are
                // built with saveResolvingError set to false.
                case PlatformType.GooglePlay:
                    return new PlatformConfiguration(
                        bundleIdentifier: _BUNDLE_ID,
                        plugins: new IPlugin[]
                            {
                                new AndroindCommonPlugin(),
                                new AndroidNativeBillingPlugin(new CreepGooglePlayBillingSetting()),
                                new AndroidNativeSocialPlugin(new CreepGooglePlaySocialSettings(saveResolvingError: false)),
                                new AndroidNativeNotificationsPlugin(new CreepAndroidNotificationSettings()),
                                new FacebookPlugin(new CreepFacebookSocialSettings()),
                                new GameAnalyticsPlugin(new CreepGameAnalyticsSettings(enable: true)),
                                new AdMobPlugin(new CreepGAdsSettings()),
                                new ChartboostPlugin(new CreepCAdsSettings()),
                                new VunglePlugin(new CreepVAdsSettings()),
                                new AppLovinPlugin(new CreepALAdsSettings()),
                                new UnityAdsPlugin(new CreepUAAdsSettings()),
                                new ArgoVarServerPlugin(new CreepArgoVarServerSettings()),
                                new AzureServicePlugin(new CreepAzureServiceSettings())
                            }
                        );
                // Amazon uses its own bundle id. Billing and social are passed together to
                // AmazonPlugin in place of the Google Play billing and social plugins, while the
                // Android common and notification plugins are kept.
                case PlatformType.Amazon:
                    return new PlatformConfiguration(
                        bundleIdentifier: _AMAZON_BUNDLE_ID,
                        plugins: new IPlugin[]
                            {
                                new AndroindCommonPlugin(),
                                new AmazonPlugin(new CreepAmazonBillingSetting(), new CreepGameCircleSocialSettings()),
                                new AndroidNativeNotificationsPlugin(new CreepAndroidNotificationSettings()),
                                new FacebookPlugin(new CreepFacebookSocialSettings()),
                                new GameAnalyticsPlugin(new CreepGameAnalyticsSettings(enable: true)),
                                new AdMobPlugin(new CreepGAdsSettings()),
                                new ChartboostPlugin(new CreepCAdsSettings()),
                                new VunglePlugin(new CreepVAdsSettings()),
                                new AppLovinPlugin(new CreepALAdsSettings()),
                                new UnityAdsPlugin(new CreepUAAdsSettings()),
                                new ArgoVarServerPlugin(new CreepArgoVarServerSettings()),
                                new AzureServicePlugin(new CreepAzureServiceSettings())
                            }
                        );
                // The fallback omits ads, billing, notifications and any platform social plugin,
                // and builds its analytics settings with enable set to false.
                default:
                    return new PlatformConfiguration(
                        bundleIdentifier: _BUNDLE_ID,
                        plugins: new IPlugin[]
                        {
                            new FacebookPlugin(new CreepFacebookSocialSettings()),
                            new GameAnalyticsPlugin(new CreepGameAnalyticsSettings(enable: false)),
                            new ArgoVarServerPlugin(new CreepArgoVarServerSettings()),
                            new AzureServicePlugin(new CreepAzureServiceSettings())
                        }
                        );
            }
        }

        #endregion
    }
}
