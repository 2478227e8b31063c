/*
 * Contract for the central ad coordinator, covering interstitials, rewarded videos and banners.
 * For each format there are Destroyed, Loaded and Opened events, and rewarded video also has
 * Complete. Each Ad... method has a matching OnAd... event with the same suffix and parameters, so
 * an implementation can raise that event from that method. The allowed provider types for each
 * format are assigned with the Set...Providers methods and checked with the Is...EnabledFor
 * methods. Coroutine start and stop are also exposed through this contract.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

namespace Assets.ArgoFramework.Scripts.Core.Ads
{

    public interface IAdsManager
    {

        event AdsEventHanler OnAdInterstitialDestroyed;
        event AdsEventHanler OnAdInterstitialLoaded;
        event AdsEventHanler OnAdInterstitialOpened;
        /// <summary>
        /// This is the only event that uses the result-carrying delegate, to match the extra bool
        /// parameter of AdRewardVideoComplete.
        /// </summary>
        event AdsWithResultEventHanler OnAdRewardVideoComplete;
        event AdsEventHanler OnAdRewardVideoDestroyed;
        event AdsEventHanler OnAdRewardVideoLoaded;
        event AdsEventHanler OnAdRewardVideoOpened;
        event AdsEventHanler OnAdBannerDestroyed;
        event AdsEventHanler OnAdBannerLoaded;
        event AdsEventHanler OnAdBannerOpened;

        bool IsAdsEnable { get; }

        bool IsRewardedVideoEnabled { get; }

        /// <summary>
        /// These two methods match the MonoBehaviour coroutine methods, so code that holds only
        /// this interface can still run and stop coroutines.
        /// </summary>
        Coroutine StartCoroutine(IEnumerator enumerator);

        void StopCoroutine(Coroutine coroutine);

        bool IsRewardVideoEnabledFor(AdsProviderType adsProviderType);

        bool IsInterstitialEnabledFor(AdsProviderType adsProviderType);

        bool IsBannerEnabledFor(AdsProviderType adsProviderType);

        /// <summary>
        /// Provider types arrive as a HashSet, so each type appears at most once in each format's
        /// set.
        /// </summary>
        void SetInterstitialProviders(HashSet<AdsProviderType> adsProviders);
        void SetRewardedVideosProviders(HashSet<AdsProviderType> adsProviders);

        void SetBannerProviders(HashSet<AdsProviderType> adsProviders);

        void AdRewardVideoComplete(AdsProviderType adsProviderType, bool result);
        void AdRewardVideoDestroyed(AdsProviderType adsProviderType);
        void AdRewardVideoLoaded(AdsProviderType adsProviderType);
        void AdRewardVideoOpened(AdsProviderType adsProviderType);
        void AdInterstitialDestroyed(AdsProviderType adsProviderType);
        void AdInterstitialLoaded(AdsProviderType adsProviderType);
        void AdInterstitialOpened(AdsProviderType adsProviderType);
        void AdBannerDestroyed(AdsProviderType adsProviderType);
        void AdBannerLoaded(AdsProviderType adsProviderType);
        void AdBannerOpened(AdsProviderType adsProviderType);

    }    

}//Assets.ArgoFramework.Scripts.Core.Ads
