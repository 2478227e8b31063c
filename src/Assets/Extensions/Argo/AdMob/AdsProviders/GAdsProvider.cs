/*
 * Drives Google Mobile Ads through the AdsProvider base. Each format's state lives in the base's
 * ProcessingType properties and is moved on here by the enable hooks, the Show*Internal calls and
 * SDK events. Interstitials and rewarded videos start loading when enabled and reload after every
 * close or failure through short coroutines on the manager. Banners load only on request, through
 * nested request classes that complete with true or false and share the provider's banner and its
 * reload coroutine.
 */
namespace Assets.Extensions.Argo.AdMob.AdsProviders
{
    using System.Collections;
    using Assets.ArgoFramework.Scripts.Core.Ads;
    using Assets.ArgoFramework.Scripts.Core.Ads.Requests;
    using GoogleMobileAds.Api;
    using UnityEngine;

    /// <summary>
    /// AdMob banners, interstitials and rewarded videos. Each format moves Undefined → Destroyed →
    /// Loading → Loaded → Opened and back to Destroyed; a failed load is retried after 10 s.
    /// </summary>
    public class GAdsProvider : AdsProvider<IGAdsSettings>
    {
        private InterstitialAd interstitial;
        private BannerView banner;
        /// <summary>
        /// Set by the OnAdRewarded event and cleared before each show, so the close handler reports
        /// whether this particular showing earned the reward.
        /// </summary>
        private bool rewarded;
        /// <summary>
        /// Handle of the running banner reload coroutine, or null when none runs; it is kept so
        /// destroyBanner can stop the loop and a second update request does not start another.
        /// </summary>
        private Coroutine bannerUpdating;

        public GAdsProvider(IAdsManager manager, IGAdsSettings settings) : base(manager, settings, AdsProviderType.GoogleAds)
        {
            // RewardBasedVideoAd.Instance is one shared SDK object, so its handlers are attached
            // once here rather than on every load.
            var video = RewardBasedVideoAd.Instance;
            video.OnAdLoaded += (s, e) => RewardedVideoAdsProcessingType = AdsProcessingType.Loaded;
            video.OnAdFailedToLoad += (s, e) => Manager.StartCoroutine(retryLoadRewardedVideo(10f));
            video.OnAdRewarded += (s, e) => rewarded = true;
            video.OnAdClosed += (s, e) =>
            {
                // The close reports the outcome and then schedules a reload after 1 s; a close
                // without a reward event reports false.
                OnRewardedVideoComplete(rewarded);
                Manager.StartCoroutine(retryLoadRewardedVideo(1f));
            };
        }

        public override IAdsShowInterstitialRequest ShowInterstitial()
        {
            return new AdsShowInterstitialRequest<GAdsProvider, IGAdsSettings>(this);
        }

        public override IAdsShowRewardedVideoRequest ShowRewardedVideo()
        {
            return new AdsShowRewardedVideoRequest<GAdsProvider, IGAdsSettings>(this);
        }

        public override IAdsShowBannerRequest ShowBanner()
        {
            return new ShowBannerRequest(this);
        }

        public override IAdsHideBannerRequest HideBanner()
        {
            return new HideBannerRequest(this);
        }

        public override IAdsUpdateBannerRequest SetUpdatingBanner()
        {
            return new UpdateBannerRequest(this);
        }

        protected override void setInterstitialEnable(bool enable)
        {
            // Disabling does nothing here, so an ad that is already loaded stays loaded.
            if (!enable) return;
            // Undefined is moved to Destroyed because loadInterstitial only starts from Destroyed;
            // without this the first load would never begin.
            if (InterstitialAdsProcessingType == AdsProcessingType.Undefined)
                InterstitialAdsProcessingType = AdsProcessingType.Destroyed;
            loadInterstitial();
        }

        protected override void setRewardedVideoEnable(bool enable)
        {
            if (!enable) return;
            if (RewardedVideoAdsProcessingType == AdsProcessingType.Undefined)
                RewardedVideoAdsProcessingType = AdsProcessingType.Destroyed;
            loadRewardedVideo();
        }

        protected override void setBannerEnable(bool enable)
        {
            if (!enable) destroyBanner();
        }

        public override bool ShowInterstitialInternal()
        {
            // Refuses unless an ad is loaded and ads are enabled; the state is set to Opened
            // before Show, so a second call cannot show the same ad again.
            if (InterstitialAdsProcessingType != AdsProcessingType.Loaded || !Manager.IsAdsEnable) return false;
            InterstitialAdsProcessingType = AdsProcessingType.Opened;
            interstitial.Show();
            return true;
        }

        public override bool ShowRewardedVideoInternal()
        {
            if (RewardedVideoAdsProcessingType != AdsProcessingType.Loaded || !Manager.IsRewardedVideoEnabled) return false;
            RewardedVideoAdsProcessingType = AdsProcessingType.Opened;
            rewarded = false;
            RewardBasedVideoAd.Instance.Show();
            return true;
        }

        private void loadInterstitial()
        {
            // The Destroyed check prevents parallel loads: from Loading, Loaded or Opened the
            // method returns, so repeated enable calls or retries start at most one load.
            if (!isInterstitialAllowed() || InterstitialAdsProcessingType != AdsProcessingType.Destroyed) return;
            InterstitialAdsProcessingType = AdsProcessingType.Loading;
            if (interstitial != null) interstitial.Destroy();
            interstitial = new InterstitialAd(Settings.InterstitialAdUnitId);
            interstitial.OnAdLoaded += (s, e) => InterstitialAdsProcessingType = AdsProcessingType.Loaded;
            interstitial.OnAdFailedToLoad += (s, e) => Manager.StartCoroutine(retryLoadInterstitial(10f));
            // After a close the next interstitial loads 1 s later, while a failed load waits the
            // longer 10 s.
            interstitial.OnAdClosed += (s, e) => Manager.StartCoroutine(retryLoadInterstitial(1f));
            interstitial.LoadAd(Settings.AdRequest);
        }

        private IEnumerator retryLoadInterstitial(float seconds)
        {
            // Destroyed is set before the wait, not after it, so the state leaves Opened or
            // Loading at once and the guard in loadInterstitial passes when the wait ends.
            InterstitialAdsProcessingType = AdsProcessingType.Destroyed;
            yield return new WaitForSeconds(seconds);
            loadInterstitial();
        }

        private void loadRewardedVideo()
        {
            if (!isRewardedVideoAllowed() || RewardedVideoAdsProcessingType != AdsProcessingType.Destroyed) return;
            RewardedVideoAdsProcessingType = AdsProcessingType.Loading;
            RewardBasedVideoAd.Instance.LoadAd(Settings.AdRequest, Settings.RewardVideoAdUnitId);
        }

        private IEnumerator retryLoadRewardedVideo(float seconds)
        {
            RewardedVideoAdsProcessingType = AdsProcessingType.Destroyed;
            yield return new WaitForSeconds(seconds);
            loadRewardedVideo();
        }

        private void destroyBanner()
        {
            // The reload coroutine is stopped even when there is no banner, but the state becomes
            // Destroyed only when a banner was actually removed.
            if (bannerUpdating != null) Manager.StopCoroutine(bannerUpdating);
            bannerUpdating = null;
            if (banner == null) return;
            banner.Hide();
            banner.Destroy();
            banner = null;
            BannerAdsProcessingType = AdsProcessingType.Destroyed;
        }

        private IEnumerator updateBanner()
        {
            // The loop ends on its own once destroyBanner clears banner; the second check covers a
            // banner that was destroyed during the wait.
            while (banner != null)
            {
                yield return new WaitForSeconds(Settings.UpdatingBannerTime);
                if (banner != null) banner.LoadAd(Settings.AdRequest);
            }
        }

        /// <summary>
        /// Loads a new banner and shows it once loaded; succeeds only when it loads.
        /// </summary>
        private class ShowBannerRequest : AdsShowBannerRequest<GAdsProvider, IGAdsSettings>
        {
            public ShowBannerRequest(GAdsProvider provider) : base(provider)
            {
                if (!provider.isBannerAllowed())
                {
                    Complete(false);
                    return;
                }
                // Any earlier banner and its reload loop are removed first, so at most one
                // BannerView exists at a time.
                provider.destroyBanner();
                var banner = provider.banner = new BannerView(provider.Settings.BannerAdUnitId, provider.Settings.AdSize, provider.Settings.AdPosition);
                provider.BannerAdsProcessingType = AdsProcessingType.Loading;
                banner.OnAdLoaded += (s, e) =>
                {
                    // IsComplete ignores events that arrive after the request has finished, such
                    // as the reload loop's LoadAd raising OnAdLoaded again on the same banner.
                    if (IsComplete()) return;
                    banner.Show();
                    provider.BannerAdsProcessingType = AdsProcessingType.Loaded;
                    Complete(true);
                };
                banner.OnAdFailedToLoad += (s, e) =>
                {
                    if (IsComplete()) return;
                    provider.destroyBanner();
                    Complete(false);
                };
                banner.LoadAd(provider.Settings.AdRequest);
            }
        }

        private class HideBannerRequest : AdsHideBannerRequest<GAdsProvider, IGAdsSettings>
        {
            public HideBannerRequest(GAdsProvider provider) : base(provider)
            {
                var shown = provider.banner != null;
                provider.destroyBanner();
                Complete(shown);
            }
        }

        /// <summary>
        /// Reloads the shown banner every UpdatingBannerTime seconds until it is hidden.
        /// </summary>
        private class UpdateBannerRequest : AdsUpdateBannerRequest<GAdsProvider, IGAdsSettings>
        {
            public UpdateBannerRequest(GAdsProvider provider) : base(provider)
            {
                // Starts the reload loop only for a banner that exists and only once; the request
                // succeeds whenever a banner exists, even if the loop was already running.
                if (provider.banner != null && provider.bannerUpdating == null)
                    provider.bannerUpdating = provider.Manager.StartCoroutine(provider.updateBanner());
                Complete(provider.banner != null);
            }
        }
    }
}
