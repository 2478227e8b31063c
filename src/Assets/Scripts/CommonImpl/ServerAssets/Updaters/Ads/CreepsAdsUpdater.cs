/*
 * Chooses the server asset catalog that matches the build platform before the base ads updater
 * starts.
 */
using Assets.ArgoFramework.Scripts.Core.PlatformConfigurations;
using Assets.ArgoFramework.Scripts.Core.ServerAssets.Updaters.Ads;
using Assets.ArgoFramework.Scripts.Core.Singletons;

namespace Assets.Scripts.CommonImpl.ServerAssets.Updaters.Ads
{
    public class CreepsAdsUpdater : AdsUpdater
    {
        /// <summary>
        /// Catalog is set before base.Awake runs; any platform other than iOS, Google Play or
        /// Amazon falls back to the Windows catalog.
        /// </summary>
        protected override void Awake()
        {
            switch (SettingsSingleton<PlatformSettings, PlatformSettings.PathSettings>.Instance.PlatformType)
            {
                case PlatformType.IOS:
                    Catalog = CreepsAzureAssetsCatalogs.IOS_OUR_PRODUCTS;
                    break;
                case PlatformType.GooglePlay:
                    Catalog = CreepsAzureAssetsCatalogs.GOOGLE_PLAY_OUR_PRODUCTS;
                    break;
                case PlatformType.Amazon:
                    Catalog = CreepsAzureAssetsCatalogs.AMAZON_OUR_PRODUCTS;
                    break;
                default:
                    Catalog = CreepsAzureAssetsCatalogs.WINDOWS_OUR_PRODUCTS;
                    break;
            }
            base.Awake();
        }
    }
}
