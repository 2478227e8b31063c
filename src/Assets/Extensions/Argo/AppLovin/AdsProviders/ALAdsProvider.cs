/*
 * Connects the framework's ad-provider base to AppLovinSinglton, which queues the actual SDK
 * calls. Enabling a format initializes the SDK once and starts a load. A successful load marks the
 * format Loaded. A failed load schedules a retry after 10 seconds. Showing needs the Loaded state
 * and the manager's permission; it marks the format Opened, and once the show callback fires it
 * schedules a reload after 1 second. Retry coroutines run on the AppLovinSinglton instance, and
 * every banner method is a no-op or returns null.
 */
using System.Collections;

using UnityEngine;

using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.Analytics;
using Assets.ArgoFramework.Scripts.Core.Ads;
using Assets.ArgoFramework.Scripts.Core.Ads.Requests;

namespace Assets.Extensions.Argo.AppLovin.AdsProviders
{
	/// <summary>
	/// Ad state per format moves Undefined → Destroyed → Loading → Loaded → Opened and back to
	/// Destroyed. Banners are not supported.
	/// </summary>
	public class ALAdsProvider : AdsProvider<IALAdsSettings>
	{
		public ALAdsProvider (IAdsManager manager, IALAdsSettings settings) : base (manager, settings, AdsProviderType.AppLovin)
		{
		}

		public override IAdsShowInterstitialRequest ShowInterstitial ()
		{
			return new AdsShowInterstitialRequest <ALAdsProvider, IALAdsSettings> (this);
		}

		public override IAdsShowRewardedVideoRequest ShowRewardedVideo ()
		{
			return new AdsShowRewardedVideoRequest <ALAdsProvider, IALAdsSettings> (this);
		}

		/// <summary>
		/// Banner requests are null, so callers get no request object for banners from this
		/// provider.
		/// </summary>
		public override IAdsShowBannerRequest ShowBanner ()
		{
			return null;
		}

		public override IAdsHideBannerRequest HideBanner ()
		{
			return null;
		}

		public override IAdsUpdateBannerRequest SetUpdatingBanner ()
		{
			return null;
		}

		/// <summary>
		/// Enabling is the only way out of Undefined. Disabling does nothing, so an ad already loaded or
		/// showing is left as it is.
		/// </summary>
		protected override void  setInterstitialEnable (bool enable)
		{
			if (enable) {
				// TryInitialize returns early once a provider is bound, so enabling repeatedly
				// initializes the SDK only once.
				Singleton <AppLovinSinglton>.Instance.TryInitialize (this);

				if (InterstitialAdsProcessingType == AdsProcessingType.Undefined) {
					InterstitialAdsProcessingType = AdsProcessingType.Destroyed;
				}

				// loadInterstitial returns at once unless the state is Destroyed, so enabling
				// again while Loading, Loaded or Opened starts no second load.
				loadInterstitial ();
			}
		}

		/// <summary>
		/// Mirrors setInterstitialEnable for rewarded video: disabling does nothing, and enabling
		/// leaves Undefined for Destroyed before trying a load.
		/// </summary>
		protected override void  setRewardedVideoEnable (bool enable)
		{
			if (enable) {
				Singleton <AppLovinSinglton>.Instance.TryInitialize (this);

				if (RewardedVideoAdsProcessingType == AdsProcessingType.Undefined) {
					RewardedVideoAdsProcessingType = AdsProcessingType.Destroyed;
				}

				loadRewardedVideo ();
			}
		}

		/// <summary>
		/// Empty, so banner enabling and disabling are both ignored.
		/// </summary>
		protected override void  setBannerEnable (bool enable)
		{
		}
		
		public override bool ShowInterstitialInternal ()
		{
			// Both checks come before the state change, so a refused show returns false and leaves
			// the ad Loaded.
			if (InterstitialAdsProcessingType != AdsProcessingType.Loaded) return false;
			if (!Manager.IsAdsEnable) return false;

			// Marked Opened before the SDK call, so a second call before the ad ends fails the
			// Loaded check.
			InterstitialAdsProcessingType = AdsProcessingType.Opened;

			// The success value is not used here; whether the ad was hidden or declined, the
			// coroutine resets the state to Destroyed and tries a reload 1 second later.
			Singleton <AppLovinSinglton>.Instance.ShowInterstitial (success => {
                    Singleton <AppLovinSinglton>.Instance.StartCoroutine (retryLoadInterstitial (1.0f));
                }
			);

            // The impression event is sent as soon as the show is queued, before the SDK reports
            // any display.
            Singleton<AnalyticsManager>.Instance.SendEvent("AppLovinAdImpression", null, new AnalyticsType[] { AnalyticsType.Leanplum });

            return true;
		}

		public override bool ShowRewardedVideoInternal ()
		{
			if (RewardedVideoAdsProcessingType != AdsProcessingType.Loaded) return false;
			if (!Manager.IsRewardedVideoEnabled) return false;

			RewardedVideoAdsProcessingType = AdsProcessingType.Opened;

			Singleton <AppLovinSinglton>.Instance.ShowRewardedVideo (success => {
					// The outcome goes to the base class before the reload is scheduled; false
					// comes from the REWARDREJECTED or USERDECLINED events handled in
					// AppLovinSinglton.
					OnRewardedVideoComplete (success);
					Singleton <AppLovinSinglton>.Instance.StartCoroutine (retryLoadRewardedVideo (1.0f));
				}
			);

            Singleton<AnalyticsManager>.Instance.SendEvent("AppLovinAdImpression", null, new AnalyticsType[] { AnalyticsType.Leanplum });

            return true;
		}

		/// <summary>
		/// Loads only when the base class allows the format and the state is Destroyed; every other
		/// state makes this a no-op.
		/// </summary>
		void loadInterstitial ()
		{
			if (!isInterstitialAllowed ()) return;
			if (InterstitialAdsProcessingType != AdsProcessingType.Destroyed) return;

			InterstitialAdsProcessingType = AdsProcessingType.Loading;

			// The callback runs when the singleton's loader queue ends this action on a
			// load-success or load-failure event.
			Singleton <AppLovinSinglton>.Instance.LoadInterstitial (success => {
					if (success) {
						InterstitialAdsProcessingType = AdsProcessingType.Loaded;
					} else {
						// StartCoroutine runs the retry body up to its first yield right away, so
						// the state turns Destroyed now and the load is retried 10 seconds later.
						Singleton <AppLovinSinglton>.Instance.StartCoroutine (retryLoadInterstitial (10.0f));
					}
				}
			);
		}

		/// <summary>
		/// Setting Destroyed before waiting is required because loadInterstitial refuses every
		/// other state; for example, after a failure at 0 s the next load is tried at 10 s if the
		/// format is still allowed and still Destroyed.
		/// </summary>
		IEnumerator retryLoadInterstitial (float seconds)
		{
			InterstitialAdsProcessingType = AdsProcessingType.Destroyed;
            yield return new WaitForSeconds (seconds);

			loadInterstitial ();
		}

		/// <summary>
		/// Same guard as loadInterstitial, applied to the rewarded-video state.
		/// </summary>
		void loadRewardedVideo ()
		{
			if (!isRewardedVideoAllowed ()) return;
			if (RewardedVideoAdsProcessingType != AdsProcessingType.Destroyed) return;

			RewardedVideoAdsProcessingType = AdsProcessingType.Loading;

			Singleton <AppLovinSinglton>.Instance.LoadRewardedVideo (success => {
					if (success) {
						RewardedVideoAdsProcessingType = AdsProcessingType.Loaded;
					} else {
						Singleton <AppLovinSinglton>.Instance.StartCoroutine (retryLoadRewardedVideo (10.0f));
					}
				}
			);
		}

		IEnumerator retryLoadRewardedVideo (float seconds)
		{
			RewardedVideoAdsProcessingType = AdsProcessingType.Destroyed;
            yield return new WaitForSeconds (seconds);

			loadRewardedVideo ();
		}
	}
}
