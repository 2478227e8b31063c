/*
 * Provides the Unity Ads game ID for the current platform, along with a fixed test-mode flag and
 * zone name. All three are set once in the constructor and kept in readonly fields.
 */
namespace Assets.Scripts.CommonImpl.Ads.Types
{
    using ArgoFramework.Scripts.Core.Ads;
    using ArgoFramework.Scripts.Core.PlatformConfigurations;
    using Assets.ArgoFramework.Scripts.Core.Singletons;

    using Assets.Extensions.Argo.UnityAds.AdsProviders;

    public class CreepUAAdsSettings : IAdsSettings, IUAAdsSettings
    {
        private readonly string appID;
        private readonly bool testMode;
        private readonly string zoneID;

        public CreepUAAdsSettings()
        {
            // Unlisted platforms fall back to the iOS game ID here, so AppID is never null, unlike
            // the mNectar settings, which leave unlisted platforms without IDs.
            switch (SettingsSingleton<PlatformSettings, PlatformSettings.PathSettings>.Instance.PlatformType)
            {
                case PlatformType.GooglePlay:
                case PlatformType.Amazon:
                    this.appID = "YOUR_ANDROID_UNITYADS_GAME_ID";
                    break;
                case PlatformType.IOS:
                    this.appID = "YOUR_IOS_UNITYADS_GAME_ID";
                    break;
                default:
                    this.appID = "YOUR_IOS_UNITYADS_GAME_ID";
                    break;
            }

            // Test mode is off and the zone name is the same on every platform.
            this.testMode = false;
            this.zoneID = "rewardedVideoZone";
        }

        public string AppID
        {
            get
            {
                return appID;
            }
        }

        public bool TestMode
        {
            get
            {
                return testMode;
            }
        }

        public string ZoneID
        {
            get
            {
                return zoneID;
            }
        }
    }
}
