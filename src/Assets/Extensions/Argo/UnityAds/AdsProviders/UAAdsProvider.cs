/*
 * Rewarded video runs through the base provider's processing states: enabling sets up the SDK and
 * starts a readiness poll, a show moves Loaded to Opened, and the show callback reports the
 * reward, marks the video Destroyed and starts the next load while still allowed.
 */
using System.Collections;
using Assets.ArgoFramework.Scripts.Core.Ads;
using Assets.ArgoFramework.Scripts.Core.Ads.Requests;
using UnityEngine;
using UnityEngine.Advertisements;

namespace Assets.Extensions.Argo.UnityAds.AdsProviders
{
    /// <summary>
    /// Unity Ads rewarded videos of one zone; the video is Loaded once the SDK reports the zone
    /// ready. No interstitials or banners.
    /// </summary>
    public class UAAdsProvider : AdsProvider<IUAAdsSettings>
    {
        public UAAdsProvider(IAdsManager manager, IUAAdsSettings settings) : base(manager, settings, AdsProviderType.UnityAds)
        {
        }

        public override IAdsShowInterstitialRequest ShowInterstitial()
        {
            return new AdsShowInterstitialRequest<UAAdsProvider, IUAAdsSettings>(this);
        }

        public override IAdsShowRewardedVideoRequest ShowRewardedVideo()
        {
            return new AdsShowRewardedVideoRequest<UAAdsProvider, IUAAdsSettings>(this);
        }

        public override IAdsShowBannerRequest ShowBanner()
        {
            // Banners are not supported, so the three banner calls return null.
            return null;
        }

        public override IAdsHideBannerRequest HideBanner()
        {
            return null;
        }

        public override IAdsUpdateBannerRequest SetUpdatingBanner()
        {
            return null;
        }

        protected override void setInterstitialEnable(bool enable)
        {
        }

        protected override void setRewardedVideoEnable(bool enable)
        {
            // Disabling does nothing: a video that is already loading or loaded keeps its state.
            if (!enable) return;
            if (!Advertisement.isInitialized) Advertisement.Initialize(Settings.AppID, Settings.TestMode);
            // Only Undefined or Destroyed starts a load; Loading, Loaded and Opened return here,
            // so repeated enables never start a second poll.
            if (RewardedVideoAdsProcessingType != AdsProcessingType.Undefined && RewardedVideoAdsProcessingType != AdsProcessingType.Destroyed) return;
            RewardedVideoAdsProcessingType = AdsProcessingType.Loading;
            Manager.StartCoroutine(waitReady());
        }

        protected override void setBannerEnable(bool enable)
        {
        }

        public override bool ShowInterstitialInternal()
        {
            return false;
        }

        public override bool ShowRewardedVideoInternal()
        {
            // Returns false with no state change unless the video is Loaded and the manager allows
            // rewarded video.
            if (RewardedVideoAdsProcessingType != AdsProcessingType.Loaded || !Manager.IsRewardedVideoEnabled) return false;
            // Set before Show, so another call during playback returns false.
            RewardedVideoAdsProcessingType = AdsProcessingType.Opened;
            Advertisement.Show(Settings.ZoneID, new ShowOptions
            {
                resultCallback = result =>
                {
                    // Only Finished earns the reward; Skipped and Failed report false.
                    OnRewardedVideoComplete(result == ShowResult.Finished);
                    RewardedVideoAdsProcessingType = AdsProcessingType.Destroyed;
                    // Destroyed lets this call start the next load, which it does only while
                    // isRewardedVideoAllowed returns true.
                    setRewardedVideoEnable(isRewardedVideoAllowed());
                }
            });
            return true;
        }

        private IEnumerator waitReady()
        {
            // Checks readiness once a second with no limit, so a ready zone becomes Loaded up to a
            // second later.
            while (!Advertisement.IsReady(Settings.ZoneID))
                yield return new WaitForSeconds(1f);
            RewardedVideoAdsProcessingType = AdsProcessingType.Loaded;
        }
    }
}
