/*
 * Serves interstitials and rewarded videos through the Chartboost SDK; banners are unsupported and
 * their requests return null. The constructor attaches handlers to static SDK events. Each ad type
 * moves through a processing state: Destroyed, then Loading while caching, Loaded once cached,
 * Opened while shown, and back to Destroyed on dismissal or load failure, followed by a reload.
 * Each type keeps its own index into Settings.Locations and advances it after each dismissal,
 * wrapping to zero. Enabling a type moves it from Undefined to Destroyed so that the first load
 * can start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.Ads;
using Assets.ArgoFramework.Scripts.Core.Ads.Requests;
using Assets.ArgoFramework.Scripts.Core.Analytics;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using ChartboostSDK;
using UnityEngine;

namespace Assets.Extensions.Argo.Chartboost.AdsProviders
{
    public sealed class CAdsProvider : AdsProvider<ICAdsSettings>
    {
        /// <summary>
        /// Index into Settings.Locations for interstitials; it must stay below Count.
        /// </summary>
        private int currentInterstitial;
        private int currentRewardedVideo;
        /// <summary>
        /// The 2-second fallback that reports a rewarded video as not completed;
        /// didCompleteRewardedVideo stops it.
        /// </summary>
        private Coroutine waitRewardedVideoCompleteCoroutine;

        public CAdsProvider(IAdsManager manager, ICAdsSettings settings) : base(manager, settings, AdsProviderType.Chartboost)
        {
            // Load's body is empty; ChartboostSingleton's Init is what adds the SDK component.
            Singleton<ChartboostSingleton>.Instance.Load();

            // The events are static, so every provider built this way receives every SDK callback.
            ChartboostSDK.Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
            ChartboostSDK.Chartboost.didDismissInterstitial += didDismissInterstitial;
            ChartboostSDK.Chartboost.didCacheInterstitial += didCacheInterstitial;
			ChartboostSDK.Chartboost.shouldDisplayInterstitial += shouldDisplayInterstitial;

            ChartboostSDK.Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
            ChartboostSDK.Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
            ChartboostSDK.Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
            ChartboostSDK.Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
			ChartboostSDK.Chartboost.shouldDisplayRewardedVideo += shouldDisplayRewardedVideo;
        }

        public override IAdsShowInterstitialRequest ShowInterstitial()
        {
            return new AdsShowInterstitialRequest<CAdsProvider, ICAdsSettings>(this);
        }

        public override IAdsShowRewardedVideoRequest ShowRewardedVideo()
        {
            return new AdsShowRewardedVideoRequest<CAdsProvider, ICAdsSettings>(this);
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
            // With no locations, enabling does nothing, so Locations[currentInterstitial] is never
            // indexed on an empty list.
            if(Settings.Locations.Count == 0)
            {
                return;
            }

            // Disabling changes no state here.
            if(enable)
            {
                if(InterstitialAdsProcessingType == AdsProcessingType.Undefined)
                {
                    // Moving from Undefined to Destroyed lets loadInterstitial pass its state check.
                    InterstitialAdsProcessingType = AdsProcessingType.Destroyed;
                }

                loadInterstitial();
            }
		}

        protected override void setRewardedVideoEnable(bool enable)
        {
            if (Settings.Locations.Count == 0)
            {
                return;
            }

            if(enable)
            {
                if( RewardedVideoAdsProcessingType == AdsProcessingType.Undefined)
                {
                    // Same first-enable step as for interstitials.
                    RewardedVideoAdsProcessingType = AdsProcessingType.Destroyed;
                }

                loadRewardedVideo();
            }
        }

        protected override void setBannerEnable(bool enable)
        {
        }

        public override bool ShowInterstitialInternal()
        {
            // Opened is set before the SDK call, so repeated calls return false until dismissal
            // resets the state.
            if (!Manager.IsAdsEnable || InterstitialAdsProcessingType != AdsProcessingType.Loaded)
            {
                return false;
            }

            InterstitialAdsProcessingType = AdsProcessingType.Opened;

            ChartboostSDK.Chartboost.showInterstitial(Settings.Locations[currentInterstitial]);
            // Sent once for each accepted show call, before any SDK display callback.
            Singleton<AnalyticsManager>.Instance.SendEvent("CharboostAdImression", null, 
                AnalyticsType.Leanplum);
            return true;
        }

        public override bool ShowRewardedVideoInternal()
        {
            if (!Manager.IsRewardedVideoEnabled || RewardedVideoAdsProcessingType != AdsProcessingType.Loaded)
            {
                return false;
            }

            RewardedVideoAdsProcessingType = AdsProcessingType.Opened;

            ChartboostSDK.Chartboost.showRewardedVideo(Settings.Locations[currentRewardedVideo]);
            return true;
        }

        private void didFailToLoadInterstitial(CBLocation arg1, CBImpressionError arg2)
        {
            DebugController.Log("FAILED ChartboostSDK.Chartboost.cacheInterstitial: " + arg2);

            // The location is not advanced on failure, so the same location is retried after 10
            // seconds.
            Manager.StartCoroutine(retryLoadInterstitial(10.0f));
        }
		
        private IEnumerator retryLoadInterstitial(float seconds)
        {
            // Because StartCoroutine runs to the first yield at once, the state becomes Destroyed
            // right away, and the later loadInterstitial passes its guard.
            InterstitialAdsProcessingType = AdsProcessingType.Destroyed;
            yield return new WaitForSeconds(seconds);
            loadInterstitial();
        }

        private void didDismissInterstitial(CBLocation obj)
        {
            InterstitialAdsProcessingType = AdsProcessingType.Destroyed;          
            // With 3 locations, an index of 2 becomes 0 before the reload.
            nextInterstitialLocation();
            loadInterstitial();
        }

        private void didCacheInterstitial(CBLocation obj)
        {
            DebugController.Log("end ChartboostSDK.Chartboost.cacheInterstitial");

            // Only a pending cache is promoted; a cache callback in any other state is ignored.
            if (InterstitialAdsProcessingType == AdsProcessingType.Loading)
            {
                InterstitialAdsProcessingType = AdsProcessingType.Loaded;
            }
        }

        /// <summary>
        /// The SDK asks this before displaying; a false answer blocks the impression.
        /// </summary>
        private bool shouldDisplayInterstitial(CBLocation arg)
        {
            return Manager.IsAdsEnable;
        }
        
        private void loadInterstitial()
        {
            // Loading, Loaded and Opened all return here, which keeps a second cache request from
            // starting.
            if (!isInterstitialAllowed() || InterstitialAdsProcessingType != AdsProcessingType.Destroyed)
            {
                return;
            }

            // If the location is already cached, the state becomes Loaded at once and no cache
            // callback is awaited.
            if (!ChartboostSDK.Chartboost.hasInterstitial(Settings.Locations[currentInterstitial]))
            {
                InterstitialAdsProcessingType = AdsProcessingType.Loading;

                DebugController.Log("Start ChartboostSDK.Chartboost.cacheInterstitial");

                ChartboostSDK.Chartboost.cacheInterstitial(Settings.Locations[currentInterstitial]);
            }
            else
            {
                InterstitialAdsProcessingType = AdsProcessingType.Loaded;
            }
        }

        private void didCompleteRewardedVideo(CBLocation arg1, int arg2)
        {
            // The dismiss handler runs first, so the fallback coroutine it starts is the one
            // stopped next. Its retry coroutine also sets Destroyed at once, so a later SDK
            // dismissal does nothing.
            didDismissRewardedVideo(arg1);
            Manager.StopCoroutine(waitRewardedVideoCompleteCoroutine);
            OnRewardedVideoComplete(true);
        }

        private void didDismissRewardedVideo(CBLocation obj)
        {
            // Only an open video counts; it reloads after 2 seconds, and if no completion arrives,
            // a failed completion is reported after 2 seconds.
            if (RewardedVideoAdsProcessingType == AdsProcessingType.Opened)
            {
                nextRewardedVideoLocation();
                Manager.StartCoroutine(retryLoadRewardedVideo(2.0f));
                waitRewardedVideoCompleteCoroutine = Manager.StartCoroutine(waitRewardedVideoComplete(2.0f));
            }
        }

        private void didFailToLoadRewardedVideo(CBLocation arg1, CBImpressionError arg2)
        {
            DebugController.Log("FAILED ChartboostSDK.Chartboost.cacheRewardedVideo: " + arg2);

            // Like interstitials, a failed load retries the same location after 10 seconds.
            Manager.StartCoroutine(retryLoadRewardedVideo(10.0f));
        }

        private void didCacheRewardedVideo(CBLocation obj)
        {
            DebugController.Log("end ChartboostSDK.Chartboost.cacheRewardedVideo");

            if (RewardedVideoAdsProcessingType == AdsProcessingType.Loading)
            {
                RewardedVideoAdsProcessingType = AdsProcessingType.Loaded;
            }
        }

        private bool shouldDisplayRewardedVideo(CBLocation arg)
        {
            return Manager.IsRewardedVideoEnabled;
        }

        /// <summary>
        /// Reports the video as not completed unless didCompleteRewardedVideo stops it first.
        /// </summary>
        private IEnumerator waitRewardedVideoComplete(float seconds)
        {
            yield return new WaitForSeconds(seconds);
            OnRewardedVideoComplete(false);
        }

        private IEnumerator retryLoadRewardedVideo(float seconds)
        {
            RewardedVideoAdsProcessingType = AdsProcessingType.Destroyed;
            yield return new WaitForSeconds(seconds);
            loadRewardedVideo();
        }

        private void loadRewardedVideo()
        {
            // Same guard as loadInterstitial: only Destroyed may start caching.
            if (!isRewardedVideoAllowed() || RewardedVideoAdsProcessingType != AdsProcessingType.Destroyed)
            {
                return;
            }

            // An already cached location skips straight to Loaded.
            if (!ChartboostSDK.Chartboost.hasRewardedVideo(Settings.Locations[currentRewardedVideo]))
            {
                RewardedVideoAdsProcessingType = AdsProcessingType.Loading;

                DebugController.Log("Start ChartboostSDK.Chartboost.cacheRewardedVideo");

                ChartboostSDK.Chartboost.cacheRewardedVideo(Settings.Locations[currentRewardedVideo]);
            }
            else
            {
                RewardedVideoAdsProcessingType = AdsProcessingType.Loaded;
            }
        }

        private void nextInterstitialLocation()
        {
            currentInterstitial++;
            // With a Count of 3, the index runs 0, 1, 2, 0.
            if (currentInterstitial >= Settings.Locations.Count)
            {
                currentInterstitial = 0;
            }
        }

        private void nextRewardedVideoLocation()
        {
            currentRewardedVideo++;
            if (currentRewardedVideo >= Settings.Locations.Count)
            {
                currentRewardedVideo = 0;
            }
        }
     }
}
