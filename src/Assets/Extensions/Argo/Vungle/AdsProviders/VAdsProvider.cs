/*
 * Interstitial and rewarded video share one Vungle ad, so both states follow the SDK's single
 * availability flag. Enabling either kind initializes the SDK once and syncs the states. A show
 * marks the chosen kind Opened and records which kind is playing. The SDK's playable and finished
 * events, subscribed in the constructor, update the states, and the finished event also decides
 * the reward from the watched time.
 */
using Assets.ArgoFramework.Scripts.Core.Ads;
using Assets.ArgoFramework.Scripts.Core.Ads.Requests;

namespace Assets.Extensions.Argo.Vungle.AdsProviders
{
    /// <summary>
    /// Vungle plays one kind of video, shown as interstitial or rewarded video; both are Loaded
    /// while the SDK reports a playable ad. No banners.
    /// </summary>
    public class VAdsProvider : AdsProvider<IVAdsSettings>
    {
        /// <summary>
        /// Makes Vungle.init run on the first enable only.
        /// </summary>
        private bool isInitialized;
        /// <summary>
        /// The kind the current ad was started as; onAdFinished reads it to choose which state to
        /// reset and whether to report a reward.
        /// </summary>
        private bool playingRewardedVideo;

        public VAdsProvider(IAdsManager manager, IVAdsSettings settings) : base(manager, settings, AdsProviderType.Vungle)
        {
            global::Vungle.adPlayableEvent += onAdPlayable;
            global::Vungle.onAdFinishedEvent += onAdFinished;
        }

        public override IAdsShowInterstitialRequest ShowInterstitial()
        {
            return new AdsShowInterstitialRequest<VAdsProvider, IVAdsSettings>(this);
        }

        public override IAdsShowRewardedVideoRequest ShowRewardedVideo()
        {
            return new AdsShowRewardedVideoRequest<VAdsProvider, IVAdsSettings>(this);
        }

        public override IAdsShowBannerRequest ShowBanner()
        {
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
            if (enable) initialize();
        }

        protected override void setRewardedVideoEnable(bool enable)
        {
            if (enable) initialize();
        }

        protected override void setBannerEnable(bool enable)
        {
        }

        public override bool ShowInterstitialInternal()
        {
            // An interstitial needs the Loaded state and the manager's ads switch; rewarded video
            // checks its own switch.
            if (InterstitialAdsProcessingType != AdsProcessingType.Loaded || !Manager.IsAdsEnable) return false;
            InterstitialAdsProcessingType = AdsProcessingType.Opened;
            return play(false);
        }

        public override bool ShowRewardedVideoInternal()
        {
            if (RewardedVideoAdsProcessingType != AdsProcessingType.Loaded || !Manager.IsRewardedVideoEnabled) return false;
            RewardedVideoAdsProcessingType = AdsProcessingType.Opened;
            return play(true);
        }

        private void initialize()
        {
            if (!isInitialized)
            {
                isInitialized = true;
                global::Vungle.init(Settings.AndroidAppId, Settings.IOSAppId);
            }
            // Runs on every enable, even after init, to sync both states with what the SDK has
            // available now.
            onAdPlayable(global::Vungle.isAdvertAvailable());
        }

        private bool play(bool rewardedVideo)
        {
            playingRewardedVideo = rewardedVideo;
            global::Vungle.setSoundEnabled(Settings.IsSoundEnable());
            global::Vungle.playAd();
            // Always true: the SDK call returns nothing here, so the show counts as started once
            // playAd is called.
            return true;
        }

        private void onAdPlayable(bool available)
        {
            var state = available ? AdsProcessingType.Loaded : AdsProcessingType.Destroyed;
            // Only allowed kinds are updated, and an Opened kind keeps its state until
            // onAdFinished; with an interstitial playing, an availability change sets only the
            // rewarded video to Loaded or Destroyed.
            if (isInterstitialAllowed() && InterstitialAdsProcessingType != AdsProcessingType.Opened)
                InterstitialAdsProcessingType = state;
            if (isRewardedVideoAllowed() && RewardedVideoAdsProcessingType != AdsProcessingType.Opened)
                RewardedVideoAdsProcessingType = state;
        }

        private void onAdFinished(AdFinishedEventArgs args)
        {
            if (playingRewardedVideo)
            {
                RewardedVideoAdsProcessingType = AdsProcessingType.Destroyed;
                // Rewards a completed view or a large enough watched share: with TotalDuration 30
                // and InterstitialCompleteProcent 0.8, 24 watched seconds rewards and 23 does not.
                OnRewardedVideoComplete(args.IsCompletedView || args.TimeWatched >= args.TotalDuration * Settings.InterstitialCompleteProcent);
            }
            else
            {
                InterstitialAdsProcessingType = AdsProcessingType.Destroyed;
            }
            // After either kind ends, both states are synced again, so the kind just marked
            // Destroyed becomes Loaded if another ad is ready.
            onAdPlayable(global::Vungle.isAdvertAvailable());
        }
    }
}
