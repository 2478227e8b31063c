/*
 * Exposes constant Vungle app IDs for Android and iOS, a 0.8 interstitial completion fraction, and
 * a sound check that is evaluated only when it is called.
 */
namespace Assets.Scripts.CommonImpl.Ads.Types
{
    using System;

    using ArgoFramework.Scripts.Core.Ads;
    using ArgoFramework.Scripts.Core.Singletons;

    using Assets.Extensions.Argo.Vungle.AdsProviders;

    public class CreepVAdsSettings : IAdsSettings, IVAdsSettings
    {
        public CreepVAdsSettings()
        {
        }

        public string AndroidAppId
        {
            get { return "YOUR_ANDROID_VUNGLE_APP_ID"; }
        }

        public string IOSAppId
        {
            get { return "YOUR_IOS_VUNGLE_APP_ID"; }
        }

        public float InterstitialCompleteProcent
        {
            get { return 0.8f; }
        }

        public Func<bool> IsSoundEnable
        {
            // Each read returns a new delegate that queries CreepAdsManager only when invoked, so
            // it reflects the sound setting at call time, not at read time.
            get { return () => { return Singleton<CreepAdsManager>.Instance.IsSoundEnable; }; }
        }
    }
}
