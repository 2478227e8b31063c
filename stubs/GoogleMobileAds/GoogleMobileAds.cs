// Stand-in for the Google Mobile Ads Unity SDK (GoogleMobileAds.Api): no ad unless a test gives one; loads and shown
// ads answer through the ad objects' events.
using System;
using SdkStandIns;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            /// <summary>
            /// The tag is dropped here; the SDK's builder puts it into the built request.
            /// </summary>
            public Builder TagForChildDirectedTreatment(bool tag) { return this; }
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    /// <summary>
    /// The SDK also has Top and corner positions; this stub has only Bottom.
    /// </summary>
    public enum AdPosition { Bottom }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class Reward : EventArgs { }

    /// <summary>Test hooks: whether loads find a banner / an interstitial / a rewarded video, and whether a shown video
    /// is watched to the end.</summary>
    public static class TestAds
    {
        public static bool HasBanners, HasInterstitials, HasRewardedVideos, RewardCompleted;

        internal static readonly AdFailedToLoadEventArgs NoFill = new AdFailedToLoadEventArgs();

        internal static void Load(bool fill, Action loaded, Action failed)
        {
            Later.Run(() => { if (fill) loaded(); else failed(); });
        }
    }

    public class BannerView
    {
        /// <summary>
        /// Ad unit id, size and position are ignored and Show, Hide and Destroy do nothing, unlike
        /// the SDK, which places, shows, hides and frees a native banner.
        /// </summary>
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public void LoadAd(AdRequest request) { TestAds.Load(TestAds.HasBanners, () => OnAdLoaded?.Invoke(this, EventArgs.Empty), () => OnAdFailedToLoad?.Invoke(this, TestAds.NoFill)); }
        public void Show() { }
        public void Hide() { }
        public void Destroy() { }
    }

    public class InterstitialAd
    {
        bool loaded;

        public InterstitialAd(string adUnitId) { }

        public event EventHandler<EventArgs> OnAdLoaded, OnAdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public void LoadAd(AdRequest request)
        {
            loaded = TestAds.HasInterstitials;
            TestAds.Load(loaded, () => OnAdLoaded?.Invoke(this, EventArgs.Empty), () => OnAdFailedToLoad?.Invoke(this, TestAds.NoFill));
        }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Later.Run(() => { }, () => OnAdClosed?.Invoke(this, EventArgs.Empty));
        }

        public void Destroy() { }
    }

    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd instance;
        bool loaded;

        public static RewardBasedVideoAd Instance { get { return instance ??= new RewardBasedVideoAd(); } }

        public event EventHandler<EventArgs> OnAdLoaded, OnAdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            loaded = TestAds.HasRewardedVideos;
            TestAds.Load(loaded, () => OnAdLoaded?.Invoke(this, EventArgs.Empty), () => OnAdFailedToLoad?.Invoke(this, TestAds.NoFill));
        }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            bool completed = TestAds.RewardCompleted;
            Later.Run(() => { if (completed) OnAdRewarded?.Invoke(this, new Reward()); },
                () => OnAdClosed?.Invoke(this, EventArgs.Empty));
        }
    }
}
