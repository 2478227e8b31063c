/*
 * Holds the InMobi settings: an account ID, an interstitial key and placement ID, no optional
 * parameters and verbose logging. The constructor fills the readonly fields once, using the
 * platform read from the PlatformSettings singleton, so the values never change afterwards.
 */
namespace Assets.Scripts.CommonImpl.Ads.Types
{
    using System.Collections.Generic;

    using ArgoFramework.Scripts.Core.Ads;
    using ArgoFramework.Scripts.Core.PlatformConfigurations;
    using Assets.ArgoFramework.Scripts.Core.Singletons;

    using Assets.Extensions.Argo.InMobi.AdsProviders;
    using Assets.Extensions.Argo.InMobi.Extension.InMobi;

    public class CreepIMAdsSettings : IAdsSettings, IIMAdsSettings
    {
        private readonly string accountID;
        private readonly string interstitialKey;
        private readonly long interstitialPlacementId;

        public CreepIMAdsSettings()
        {
            accountID = "YOUR_INMOBI_ACCOUNT_ID";
            // All three branches, the default included, assign the same key and a placement ID of
            // 0. Every platform, unlisted ones too, therefore gets identical values.
            switch (SettingsSingleton<PlatformSettings, PlatformSettings.PathSettings>.Instance.PlatformType)
            {
                case PlatformType.GooglePlay:
                case PlatformType.Amazon:
                    interstitialKey = "Static graphical interstitial";
                    interstitialPlacementId = 0L;
                    break;
                case PlatformType.IOS:
                    interstitialKey = "Static graphical interstitial";
                    interstitialPlacementId = 0L;
                    break;
                default:
                    interstitialKey = "Static graphical interstitial";
                    interstitialPlacementId = 0L;
                    break;
            }
        }

        public string AccountID
        {
            get
            {
                return accountID;
            }
        }

        /// <summary>
        /// Consumers get null here, not an empty dictionary.
        /// </summary>
        public Dictionary<string, string> OptionalParams
        {
            get
            {
                return null;
            }
        }

        public string InterstitialKey
        {
            get
            {
                return this.interstitialKey;
            }
        }

        public long InterstitialPlacementId
        {
            get
            {
                return this.interstitialPlacementId;
            }
        }

        /// <summary>
        /// Verbose logging on every platform and in every build type.
        /// </summary>
        public InMobiLogLevel LogLevel
        {
            get
            {
                return InMobiLogLevel.Verbose;
            }
        }
    }
}
