/*
 * Base class for one ad network's provider, holding its manager, settings and network type. State
 * flows both ways through the manager. When the manager's flag or enabled sets change, it calls
 * OnSetEnabled or an OnSet...Enable method. That method works out from the manager whether the
 * format is allowed and passes the answer to the subclass's abstract set...Enable method. In the
 * other direction, the subclass writes the three processing-type properties, and each real change
 * is forwarded to the manager's matching Ad... method, which raises the public event.
 */
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.Ads.Requests;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests;

namespace Assets.ArgoFramework.Scripts.Core.Ads {
    public abstract class AdsProvider<TSettings> : IAdsProvider, ILogContext, IRequestProvider
        where TSettings : IAdsSettings {
        private readonly TSettings settings;

        private readonly AdsProviderType adsProviderType;

        private readonly IAdsManager manager;

        private AdsProcessingType rewardedVideoAdsProcessingType;
        private AdsProcessingType interstitialAdsProcessingType;
        private AdsProcessingType bannerAdsProcessingType;

        protected AdsProvider(IAdsManager manager, TSettings settings, AdsProviderType adsProviderType) {
            DebugController.Log(string.Format("start initalize {0} provider", adsProviderType));
            this.manager = manager;
            this.settings = settings;
            this.adsProviderType = adsProviderType;
        }

        public AdsProviderType AdsProviderType { get { return adsProviderType; } }

        public TSettings Settings { get { return settings; } }

        public IAdsManager Manager { get { return manager; } }

        /// <summary>
        /// The Show, Hide and Update methods return requests that the manager runs through DoOne or
        /// DoParallel. In ShowAds, the Show methods are called only after the provider exists and
        /// the manager's enable check passes.
        /// </summary>
        public abstract IAdsShowInterstitialRequest ShowInterstitial();

        public abstract IAdsShowRewardedVideoRequest ShowRewardedVideo();

        public abstract IAdsShowBannerRequest ShowBanner();

        public abstract IAdsHideBannerRequest HideBanner();

        public abstract IAdsUpdateBannerRequest SetUpdatingBanner();

        public abstract bool ShowInterstitialInternal();

        public abstract bool ShowRewardedVideoInternal();

        /// <summary>
        /// The field is written first, and the manager is told only on a real change: Loaded then
        /// Opened calls AdInterstitialOpened, while Loaded then Loaded calls nothing. Values other
        /// than Destroyed, Loaded and Opened are stored and logged with no manager call.
        /// </summary>
        public virtual AdsProcessingType InterstitialAdsProcessingType {
            get {
                return interstitialAdsProcessingType;
            }
            protected set {
                var hasChanged = interstitialAdsProcessingType != value;
                interstitialAdsProcessingType = value;

                if (!hasChanged) {
                    return;
                }
                DebugController.Log(string.Format("InterstitialAdsProcessingType for {0} changed to {1} ", AdsProviderType, value ));

                switch (value) {
                    case AdsProcessingType.Destroyed:
                        Manager.AdInterstitialDestroyed(AdsProviderType);
                        break;
                    case AdsProcessingType.Loaded:
                        Manager.AdInterstitialLoaded(AdsProviderType);
                        break;
                    case AdsProcessingType.Opened:
                        Manager.AdInterstitialOpened(AdsProviderType);
                        break;
                }
            }
        }

        /// <summary>
        /// Same rules as InterstitialAdsProcessingType, reporting to the manager's rewarded video
        /// methods.
        /// </summary>
        public virtual AdsProcessingType RewardedVideoAdsProcessingType {
            get {
                return rewardedVideoAdsProcessingType;
            }
            protected set {
                var hasChanged = rewardedVideoAdsProcessingType != value;
                rewardedVideoAdsProcessingType = value;

                if (!hasChanged) {
                    return;
                }
                DebugController.Log(string.Format("RewardedVideoAdsProcessingType for {0} changed to {1} ",AdsProviderType, value));

                switch (value) {
                    case AdsProcessingType.Destroyed:
                        Manager.AdRewardVideoDestroyed(AdsProviderType);
                        break;
                    case AdsProcessingType.Loaded:
                        Manager.AdRewardVideoLoaded(AdsProviderType);
                        break;
                    case AdsProcessingType.Opened:
                        Manager.AdRewardVideoOpened(AdsProviderType);
                        break;
                }
            }
        }

        /// <summary>
        /// Same rules again for banners; unlike the other two, this property is not virtual.
        /// </summary>
        public AdsProcessingType BannerAdsProcessingType {
            get {
                return bannerAdsProcessingType;
            }
            protected set {
                var hasChanged = bannerAdsProcessingType != value;
                bannerAdsProcessingType = value;

                if (!hasChanged) {
                    return;
                }
                DebugController.Log(string.Format("BannerAdsProcessingType for {0} changed to {1} ",AdsProviderType, value));

                switch (value) {
                    case AdsProcessingType.Destroyed:
                        Manager.AdBannerDestroyed(AdsProviderType);
                        break;
                    case AdsProcessingType.Loaded:
                        Manager.AdBannerLoaded(AdsProviderType);
                        break;
                    case AdsProcessingType.Opened:
                        Manager.AdBannerOpened(AdsProviderType);
                        break;
                }
            }
        }

        /// <summary>
        /// Called by the manager when IsAdsEnable flips; rewarded video is re-checked too, although
        /// its answer does not depend on IsAdsEnable.
        /// </summary>
        public void OnSetEnabled() {
            DebugController.Log(string.Format("OnSetEnabled: Provider = {0}, Manager.IsAdsEnable = {1} InterstitialAdsProcessingType = {2}",
                                              AdsProviderType, Manager.IsAdsEnable, InterstitialAdsProcessingType
                                             ));
            OnSetInterstitialEnable();
            OnSetRewardedVideoEnable();
            OnSetBannerEnable();
        }

        public void OnSetInterstitialEnable() {
            setInterstitialEnable(isInterstitialAllowed());
        }

        public void OnSetRewardedVideoEnable() {
            setRewardedVideoEnable(isRewardedVideoAllowed());
        }

        public void OnSetBannerEnable() {
            setBannerEnable(isBannerAllowed());
        }

        /// <summary>
        /// Each set...Enable may receive the same value more than once, because the manager
        /// notifies every network in both the old and the new enabled set.
        /// </summary>
        protected abstract void setInterstitialEnable(bool enable);

        protected abstract void setRewardedVideoEnable(bool enable);

        protected abstract void setBannerEnable(bool enable);

        /// <summary>
        /// Subclasses report the end of a rewarded video here, and the result is forwarded to the
        /// manager's OnAdRewardVideoComplete event.
        /// </summary>
        protected void OnRewardedVideoComplete(bool result) {
            DebugController.Log(string.Format("OnRewardedVideoComplete for {0}: {1}",AdsProviderType,result));
            Manager.AdRewardVideoComplete(AdsProviderType, result);
        }

        protected bool isInterstitialAllowed() {
            return Manager.IsAdsEnable && Manager.IsInterstitialEnabledFor(AdsProviderType);
        }

        /// <summary>
        /// Gated by the manager's IsRewardedVideoEnabled rather than IsAdsEnable, so with the base
        /// manager's false this always answers false.
        /// </summary>
        protected bool isRewardedVideoAllowed() {
            return Manager.IsRewardedVideoEnabled && Manager.IsRewardVideoEnabledFor(AdsProviderType);
        }

        protected bool isBannerAllowed() {
            return Manager.IsAdsEnable && Manager.IsBannerEnabledFor(AdsProviderType);
        }

    }
}
