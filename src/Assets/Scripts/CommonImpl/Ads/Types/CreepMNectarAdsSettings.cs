/*
 * Supplies the mNectar interstitial and rewardable ad unit IDs for the current platform. They are
 * chosen once in the constructor from the PlatformSettings singleton and kept in readonly fields.
 */
namespace Assets.Scripts.CommonImpl.Ads.Types
{
    using ArgoFramework.Scripts.Core.Ads;
    using ArgoFramework.Scripts.Core.PlatformConfigurations;
    using Assets.ArgoFramework.Scripts.Core.Singletons;

    using Assets.Extensions.Argo.MNectar.AdsProviders;

    public class CreepMNectarAdsSettings : IAdsSettings, IMNectarAdsSettings
    {
        private readonly string interstitialAdUnitID;
        private readonly string rewardableAdUnitID;

        public CreepMNectarAdsSettings()
        {
            // GooglePlay and Amazon share the Android IDs. The default branch assigns nothing, so
            // on any other platform both properties return null.
            switch (SettingsSingleton<PlatformSettings, PlatformSettings.PathSettings>.Instance.PlatformType)
            {
                case PlatformType.GooglePlay:
                case PlatformType.Amazon:
                    this.interstitialAdUnitID = "YOUR_ANDROID_MNECTAR_INTERSTITIAL_AD_UNIT_ID";
                    this.rewardableAdUnitID = "YOUR_ANDROID_MNECTAR_REWARDABLE_AD_UNIT_ID";
                    break;
                case PlatformType.IOS:
                    this.interstitialAdUnitID = "YOUR_IOS_MNECTAR_INTERSTITIAL_AD_UNIT_ID";
                    this.rewardableAdUnitID = "YOUR_IOS_MNECTAR_REWARDABLE_AD_UNIT_ID";
                    break;
                default:
                    break;
            }
        }

        public string InterstitialAdUnitID
        {
            get
            {
                return this.interstitialAdUnitID;
            }
        }

        public string RewardableAdUnitID
        {
            get
            {
                return this.rewardableAdUnitID;
            }
        }
    }
}
