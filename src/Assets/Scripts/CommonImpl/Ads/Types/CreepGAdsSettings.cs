/*
 * Supplies the AdMob settings that the ad providers read. The banner, interstitial and
 * rewarded-video unit IDs are chosen once in the constructor from the platform in the
 * PlatformSettings singleton. One child-directed ad request is built there and reused by every
 * caller. Banner size, position and refresh period are fixed values. A platform change after
 * construction is not picked up.
 */
namespace Assets.Scripts.CommonImpl.Ads.Types
{
    using ArgoFramework.Scripts.Core.PlatformConfigurations;
    using Assets.ArgoFramework.Scripts.Core.Ads;
    using Assets.ArgoFramework.Scripts.Core.Singletons;

    using Assets.Extensions.Argo.AdMob.AdsProviders;

    using GoogleMobileAds.Api;

    public class CreepGAdsSettings : IAdsSettings, IGAdsSettings
    {
        private string bannerAdUnitID;
        private string interstitialAdUnitID;
        private string rewardedVideoAdUnitID;
        private AdRequest adRequest;
        /// <summary>
        /// Builds the request once, so every read of AdRequest returns this same object, tagged for
        /// child-directed treatment.
        /// </summary>
        public CreepGAdsSettings()
        {
            adRequest = new AdRequest.Builder()
                .TagForChildDirectedTreatment(true)
                .Build();
            // Only iOS, GooglePlay and Amazon assign IDs, and GooglePlay and Amazon share the
            // Android set; any other platform leaves all three fields null, so the ID properties
            // return null.
            switch (SettingsSingleton<PlatformSettings, PlatformSettings.PathSettings>.Instance.PlatformType)
            {
                case PlatformType.IOS:
                    bannerAdUnitID = "YOUR_IOS_ADMOB_BANNER_AD_UNIT_ID";
                    interstitialAdUnitID = "YOUR_IOS_ADMOB_INTERSTITIAL_AD_UNIT_ID";
                    rewardedVideoAdUnitID = "YOUR_IOS_ADMOB_REWARDED_VIDEO_AD_UNIT_ID";
                    break;
                case PlatformType.GooglePlay:
                case PlatformType.Amazon:
                    bannerAdUnitID = "YOUR_ANDROID_ADMOB_BANNER_AD_UNIT_ID";
                    interstitialAdUnitID = "YOUR_ANDROID_ADMOB_INTERSTITIAL_AD_UNIT_ID";
                    rewardedVideoAdUnitID = "YOUR_ANDROID_ADMOB_REWARDED_VIDEO_AD_UNIT_ID";
                    break;
            }
        }

        public string BannerAdUnitId
        {
            get
            {
                return this.bannerAdUnitID;
            }
        }

        public AdSize AdSize
        {
            get
            {
                return  AdSize.SmartBanner;
            }
        }

        public AdPosition AdPosition
        {
            get
            {
                return AdPosition.Bottom;
            }
        }

        public AdRequest AdRequest
        {
            get
            {
                return this.adRequest;
            }
        }

        /// <summary>
        /// Returns 30 on every read; unlike the unit IDs, this value does not vary by platform.
        /// </summary>
        public float UpdatingBannerTime
        {
            get { return 30f; }
        }


        public string InterstitialAdUnitId
        {
            get
            {
                return this.interstitialAdUnitID;
            }
        }

        public string RewardVideoAdUnitId
        {
            get
            {
                return this.rewardedVideoAdUnitID;
            }
        }
    }
}
