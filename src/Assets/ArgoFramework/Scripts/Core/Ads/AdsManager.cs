/*
 * Routes ad requests from game code to per-network providers, and carries the providers' state
 * changes back out as events. Init fills a dictionary with one provider per network type, taken
 * from the ads plugins in the platform configuration. Each Show, Hide or Update call builds an
 * AdsManagerContext naming a network and hands it to the inherited DoOne or DoParallel. That call
 * looks the provider up through GetProvider, gets a request from it, and turns the finished
 * request into an AdsResponse through getResponse. The global IsAdsEnable flag and three
 * per-format sets of enabled networks are shared with the providers, which read them back through
 * IsAdsEnable and the Is...EnabledFor methods whenever the manager tells them to re-check.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.Ads.Requests;
using Assets.ArgoFramework.Scripts.Core.Ads.Responses;
using Assets.ArgoFramework.Scripts.Core.Analytics;
using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.ArgoFramework.Scripts.Core.PlatformConfigurations;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests;

namespace Assets.ArgoFramework.Scripts.Core.Ads {
    /// <summary>
    /// Names the single network a request is aimed at; GetProvider and getResponse both read
    /// AdsProviderType from it.
    /// </summary>
    public class AdsManagerContext : IRequestContext {
        public readonly AdsProviderType AdsProviderType;

        public AdsManagerContext(AdsProviderType adsProviderType) {
            AdsProviderType = adsProviderType;
        }

        /// <summary>
        /// Builds one context per type, in the same order as the arguments; duplicate types give
        /// duplicate contexts, and an empty argument list gives an empty array.
        /// </summary>
        public static AdsManagerContext[] Create(params AdsProviderType[] adsProviderTypes) {
            var result = new AdsManagerContext[adsProviderTypes.Length];

            for (var i = 0; i < adsProviderTypes.Length; i++) {
                result[i] = new AdsManagerContext(adsProviderTypes[i]);
            }

            return result;
        }
    }

    /// <summary>
    /// T must be the derived manager class itself.
    /// </summary>
    public abstract class AdsManager<T> : RequestManager<AdsManagerContext, IAdsProvider, T>, IAdsManager
        where T : AdsManager<T> {
        /// <summary>
        /// Keyed by network type, so each network has at most one provider; AddProvider overwrites
        /// an earlier provider with the same type.
        /// </summary>
        private readonly Dictionary<AdsProviderType, IAdsProvider> providers =
            new Dictionary<AdsProviderType, IAdsProvider>();

        /// <summary>
        /// Networks allowed to show each format, each replaced wholesale by the matching
        /// Set...Providers method; they start empty, so every Is...EnabledFor answers false until
        /// set.
        /// </summary>
        private HashSet<AdsProviderType> enabledInterstitials = new HashSet<AdsProviderType>();
        private HashSet<AdsProviderType> enabledRewardedVideos = new HashSet<AdsProviderType>();
        private HashSet<AdsProviderType> enabledBanners = new HashSet<AdsProviderType>();


        public event AdsEventHanler OnAdInterstitialDestroyed;
        public event AdsEventHanler OnAdInterstitialLoaded;
        public event AdsEventHanler OnAdInterstitialOpened;
        public event AdsWithResultEventHanler OnAdRewardVideoComplete;
        public event AdsEventHanler OnAdRewardVideoDestroyed;
        public event AdsEventHanler OnAdRewardVideoLoaded;
        public event AdsEventHanler OnAdRewardVideoOpened;
        public event AdsEventHanler OnAdBannerDestroyed;
        public event AdsEventHanler OnAdBannerLoaded;
        public event AdsEventHanler OnAdBannerOpened;

        protected enum AdsType {
            Bn,
            Int,
            RV
        }

        /// <summary>
        /// Global switch for interstitials and banners; rewarded videos are gated by
        /// IsRewardedVideoEnabled instead, both in ShowAds and in AdsProvider's
        /// isRewardedVideoAllowed.
        /// </summary>
        private bool isAdsEnable;

        public bool IsAdsEnable {
            get { return isAdsEnable; }
            set {
                // The field is written before providers are notified because their OnSetEnabled
                // reads Manager.IsAdsEnable back; setting the same value again notifies nobody.
                var hasChanged = value != isAdsEnable;

                isAdsEnable = value;

                if (hasChanged) {
                    foreach (var provider in providers.Values) {
                        provider.OnSetEnabled();
                    }
                }
            }
        }

        /// <summary>
        /// Returns false here, so unless a derived manager overrides it, rewarded video shows get
        /// no request and providers are told rewarded video is not allowed.
        /// </summary>
        public virtual bool IsRewardedVideoEnabled {
            get { return false; }
        }

        /// <summary>
        /// Plugins that are not IAdsPlugin are skipped and null providers are dropped; if two
        /// plugins create providers of the same network type, the later one replaces the earlier.
        /// </summary>
        protected override void Init(UnityEngine.GameObject root) {
            var platformConfig = SettingsSingleton<PlatformSettings, PlatformSettings.PathSettings>.Instance.Configuration;

            foreach (var plugin in platformConfig.Plugins) {
                var adsPlugin = plugin as IAdsPlugin;

                if (adsPlugin == null) {
                    continue;
                }

                foreach (var adsProvider in adsPlugin.CreateAdsProviders(this)) {
                    if (adsProvider != null) {
                        AddProvider(adsProvider);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null for a network with no provider; the generator in ShowAds checks for that
        /// null.
        /// </summary>
        protected sealed override IAdsProvider GetProvider(AdsManagerContext context) {
            return providers.ContainsKey(context.AdsProviderType) ? providers[context.AdsProviderType] : null;
        }


        protected void AddProvider(IAdsProvider provider) {
            providers[provider.AdsProviderType] = provider;
            DebugController.Log("!!!!!!!!!!!!!!!AddProvider " + provider.GetType().Name + " [ " + provider.AdsProviderType + "] !!!!!!!!!!!!");
        }

        /// <summary>
        /// Returns the dictionary's live key collection, which SendAdsShowAnalytics uses to skip
        /// unknown networks.
        /// </summary>
        protected ICollection<AdsProviderType> GetAvailableProviderTypes() {
            return providers.Keys;
        }


        protected IEnumerator ShowAds<TRequest>(AdsProviderType adsProviderType, Action<AdsResponse> callback, GenerateRequest<TRequest> generateRequest)
            where TRequest : class, IRequest {

            // The format comes from the interfaces TRequest implements, checked in the order
            // interstitial, rewarded video, banner, so a type implementing several counts as the
            // first match.
            var requestType = typeof (TRequest);

            AdsType adsType;

            if (typeof (IAdsShowInterstitialRequest).IsAssignableFrom(requestType)) {
                adsType = AdsType.Int;
            } else if (typeof (IAdsShowRewardedVideoRequest).IsAssignableFrom(requestType)) {
                adsType = AdsType.RV;
            } else if (typeof (IAdsShowBannerRequest).IsAssignableFrom(requestType)) {
                adsType = AdsType.Bn;
            } else {
                // If MaybeThrow returns instead of throwing, the caller still gets one failure
                // response for the network and the coroutine ends without a request.
                ExceptionHelper.MaybeThrow(GetType(), new ArgumentException("TRequest must show IAdsShowInterstitialRequest, IAdsShowRewardedVideoRequest or IAdsShowBannerRequest"));
                callback(new AdsResponse(false, adsProviderType));
                yield break;
            }

            // Analytics are sent before the caller's callback, so a callback that throws does not
            // suppress the event. A network with no provider, or a refused show, gets no request and
            // so answers failure.
            var en = DoOne<TRequest, AdsResponse>(new AdsManagerContext(adsProviderType), (response) => {
                SendAdsShowAnalytics(adsType, adsProviderType, response.IsSuccess);
                callback(response);
            }, (provider) => provider == null || !(adsType == AdsType.RV ? rewardedVideoValidator(provider) : adsValidator(provider)) ? null : generateRequest(provider), getResponse);

            // Pumping the inner enumerator and yielding each Current lets whatever coroutine runs
            // ShowAds drive DoOne step by step.
            while (en.MoveNext()) {
                yield return en.Current;
            }

        }

        protected IEnumerator ShowInterstitial(Action<AdsResponse> callback, AdsProviderType adsProviderType) {
            return ShowAds(adsProviderType, callback, (provider) => provider.ShowInterstitial());
        }

        /// <summary>
        /// The result is parallel to the arguments: for [A, B] with only A registered it returns
        /// [A's interstitial state, Undefined].
        /// </summary>
        public AdsProcessingType[] GetInterstitialAdsProcessingTypes(params AdsProviderType[] adsProviderTypes) {
            var result = new AdsProcessingType[adsProviderTypes.Length];

            for (var i = 0; i < result.Length; i++) {
                result[i] = providers.ContainsKey(adsProviderTypes[i]) ? providers[adsProviderTypes[i]].InterstitialAdsProcessingType : AdsProcessingType.Undefined;
            }

            return result;
        }

        protected IEnumerator ShowRewardedVideo(Action<AdsResponse> callback, AdsProviderType adsProviderType) {
            return ShowAds(adsProviderType, callback, (provider) => provider.ShowRewardedVideo());
        }

        /// <summary>
        /// Same lookup as GetInterstitialAdsProcessingTypes, reading each provider's rewarded video
        /// state.
        /// </summary>
        public AdsProcessingType[] GetRewardedVideoAdsProcessingTypes(params AdsProviderType[] adsProviderTypes) {
            var result = new AdsProcessingType[adsProviderTypes.Length];
            for (var i = 0; i < result.Length; i++) {
                result[i] = providers.ContainsKey(adsProviderTypes[i]) ? providers[adsProviderTypes[i]].RewardedVideoAdsProcessingType : AdsProcessingType.Undefined;
            }
            return result;
        }

        protected IEnumerator ShowBanner(Action<AdsResponse> callback, AdsProviderType adsProviderType) {
            return ShowAds(adsProviderType, callback, (provider) => provider.ShowBanner());
        }

        /// <summary>
        /// Unlike ShowAds, the generator calls HideBanner without checking IsAdsEnable, and no
        /// analytics event is sent.
        /// </summary>
        protected IEnumerator HideBanner(Action<AdsResponse> callback, AdsProviderType adsProviderType) {
            return DoOne(new AdsManagerContext(adsProviderType), callback, (provider) => provider.HideBanner(), getResponse, null);
        }

        /// <summary>
        /// Asks every listed network through DoParallel and passes adsValidator to it, where
        /// ShowAds instead folds its check into the request generator.
        /// </summary>
        protected IEnumerator UpdateBanners(Action<AdsResponse[]> callback, params AdsProviderType[] adsProviderTypes) {
            return DoParallel(AdsManagerContext.Create(adsProviderTypes), callback, (provider) => provider.SetUpdatingBanner(), getResponse, adsValidator);
        }

        public AdsProcessingType[] GetBannerAdsProcessingTypes(params AdsProviderType[] adsProviderTypes) {
            var result = new AdsProcessingType[adsProviderTypes.Length];
            for (var i = 0; i < result.Length; i++) {
                result[i] = providers.ContainsKey(adsProviderTypes[i]) ? providers[adsProviderTypes[i]].BannerAdsProcessingType : AdsProcessingType.Undefined;
            }
            return result;
        }

        /// <summary>
        /// Success comes from the inherited IsRequestSuccess, and the network type is copied from
        /// the context, which lets the entries of UpdateBanners' response array be told apart.
        /// </summary>
        private static AdsResponse getResponse(IRequest request, AdsManagerContext context) {
            return new AdsResponse(IsRequestSuccess(request), context.AdsProviderType);
        }

        /// <summary>
        /// Ignores which provider it is given: every network gets the same global flag.
        /// </summary>
        private bool adsValidator(IAdsProvider provider) {
            return IsAdsEnable;
        }

        private bool rewardedVideoValidator(IAdsProvider provider) {
            return IsRewardedVideoEnabled;
        }

        /// <summary>
        /// Answers from the sets last passed to the Set...Providers methods; a network never named
        /// there is treated as disabled.
        /// </summary>
        public bool IsRewardVideoEnabledFor(AdsProviderType adsProviderType) {
            return enabledRewardedVideos.Contains(adsProviderType);
        }
        public bool IsInterstitialEnabledFor(AdsProviderType adsProviderType) {
            return enabledInterstitials.Contains(adsProviderType);
        }
        public bool IsBannerEnabledFor(AdsProviderType adsProviderType) {
            return enabledBanners.Contains(adsProviderType);
        }

        /// <summary>
        /// Every network in either the old or the new set is notified, so networks that were
        /// dropped also get to switch off. A copy of the old set is used as scratch for the union
        /// and then cleared, while the new set is kept as is.
        /// </summary>
        public void SetInterstitialProviders(HashSet<AdsProviderType> adsProviders) {
            var unionProviders = new HashSet<AdsProviderType>(enabledInterstitials);
            enabledInterstitials = adsProviders;
            unionProviders.UnionWith(adsProviders);

            foreach (var providerType in unionProviders) {
                IAdsProvider provider;
                if (providers.TryGetValue(providerType, out provider)) {
                    provider.OnSetInterstitialEnable();
                }
            }

            unionProviders.Clear();
        }
        /// <summary>
        /// Same union-and-notify pattern as SetInterstitialProviders. Example: with old {A, B} and
        /// new {B, C}, A, B and C are all told, and A, now missing from enabledRewardedVideos,
        /// works out that it is not allowed. The assignment comes before the loop because each
        /// provider reads IsRewardVideoEnabledFor back.
        /// </summary>
        public void SetRewardedVideosProviders(HashSet<AdsProviderType> adsProviders) {
            var unionProviders = new HashSet<AdsProviderType>(enabledRewardedVideos);
            enabledRewardedVideos = adsProviders;
            unionProviders.UnionWith(adsProviders);

            foreach (var providerType in unionProviders) {
                IAdsProvider provider;
                if (providers.TryGetValue(providerType, out provider)) {
                    provider.OnSetRewardedVideoEnable();
                }
            }

            unionProviders.Clear();
        }

        /// <summary>
        /// Same pattern for banners; a network in the union with no registered provider is skipped
        /// by TryGetValue.
        /// </summary>
        public void SetBannerProviders(HashSet<AdsProviderType> adsProviders) {
            var unionProviders = new HashSet<AdsProviderType>(enabledBanners);
            enabledBanners = adsProviders;
            unionProviders.UnionWith(adsProviders);

            foreach (var providerType in unionProviders) {
                IAdsProvider provider;
                if (providers.TryGetValue(providerType, out provider)) {
                    provider.OnSetBannerEnable();
                }
            }

            unionProviders.Clear();
        }

        /// <summary>
        /// These Ad... methods are called by the providers' processing-state setters and raise the
        /// matching event; with no subscribers, the null check makes them a no-op.
        /// </summary>
        public void AdRewardVideoComplete(AdsProviderType adsProviderType, bool result) {
            if (OnAdRewardVideoComplete != null) {
                OnAdRewardVideoComplete(adsProviderType, result);
            }
        }

        public void AdRewardVideoDestroyed(AdsProviderType adsProviderType) {
            if (OnAdRewardVideoDestroyed != null) {
                OnAdRewardVideoDestroyed(adsProviderType);
            }
        }

        public void AdRewardVideoLoaded(AdsProviderType adsProviderType) {
            if (OnAdRewardVideoLoaded != null) {
                OnAdRewardVideoLoaded(adsProviderType);
            }
        }

        public void AdRewardVideoOpened(AdsProviderType adsProviderType) {
            if (OnAdRewardVideoOpened != null) {
                OnAdRewardVideoOpened(adsProviderType);
            }
        }

        public void AdInterstitialDestroyed(AdsProviderType adsProviderType) {
            if (OnAdInterstitialDestroyed != null) {
                OnAdInterstitialDestroyed(adsProviderType);
            }
        }

        public void AdInterstitialLoaded(AdsProviderType adsProviderType) {
            if (OnAdInterstitialLoaded != null) {
                OnAdInterstitialLoaded(adsProviderType);
            }
        }


        public void AdInterstitialOpened(AdsProviderType adsProviderType) {
            if (OnAdInterstitialOpened != null) {
                OnAdInterstitialOpened(adsProviderType);
            }
        }

        public void AdBannerDestroyed(AdsProviderType adsProviderType) {
            if (OnAdBannerDestroyed != null) {
                OnAdBannerDestroyed(adsProviderType);
            }
        }

        public void AdBannerLoaded(AdsProviderType adsProviderType) {
            if (OnAdBannerLoaded != null) {
                OnAdBannerLoaded(adsProviderType);
            }
        }

        public void AdBannerOpened(AdsProviderType adsProviderType) {
            if (OnAdBannerOpened != null) {
                OnAdBannerOpened(adsProviderType);
            }
        }

        /// <summary>
        /// Only networks with a registered provider are reported. A successful interstitial on
        /// network N produces "Ads:N:Int:Show:Success", where the middle part is the AdsType name.
        /// </summary>
        protected void SendAdsShowAnalytics(AdsType adsType, AdsProviderType providerType, bool isSuccess)
        {
            if (GetAvailableProviderTypes().Contains(providerType))
            {
                AnalyticsManager.Instance.SendEvent(string.Format("Ads:{0}:{1}:Show:{2}", providerType, adsType, isSuccess ? "Success" : "Failed"));
            }
        }

        /// <summary>
        /// These explicit implementations expose the base class's coroutine methods to code that
        /// holds only IAdsManager, such as the providers.
        /// </summary>
        UnityEngine.Coroutine IAdsManager.StartCoroutine(IEnumerator enumerator) {
            return base.StartCoroutine(enumerator);
        }

        void IAdsManager.StopCoroutine(UnityEngine.Coroutine coroutine) {
            base.StopCoroutine(coroutine);
        }
    }
}
