/*
 * Drives the game's ads on top of the framework's AdsManager. Init ties player and app lifecycle
 * events to the ads-enabled flag and to the shared ShowAdsHelper counters, and the public methods
 * run rewarded videos, interstitials and the AdMob banner as coroutines. Each full-screen show
 * blocks the UI and mutes CreepsAudio, waits for the operation built from the provider's response,
 * then restores the saved volume and unblocks. The banner path stores the provider that last
 * showed successfully in showedBanner, which UpdateBanner and showBanner read and the
 * banner-destroyed event clears.
 */
namespace Assets.Scripts.CommonImpl.Ads
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using ArgoFramework.Scripts.Core.Ads;
	using ArgoFramework.Scripts.Core.Ads.Responses;
	using ArgoFramework.Scripts.Core.Singletons;
	using ArgoFramework.Scripts.Core.SyncCodes;
	using Assets.Scripts.Scenes;
	using UnityEngine;
	public class CreepAdsManager : AdsManager<CreepAdsManager>
	{
		/// <summary>
		/// Provider of the banner on screen, or Undefined when none has shown successfully or it
		/// was destroyed.
		/// </summary>
		private AdsProviderType showedBanner;
		protected override void Init(GameObject root)
		{
			// Re-derives the flag whenever the player object is replaced, so a purchase that
			// removes ads takes effect for the new player.
			Singleton<Game>.Instance.PlayerChanged += (pdc) =>
			{
				IsAdsEnable = !Singleton<Game>.Instance.Player.AdsRemoved;
			};
			IsAdsEnable = !Singleton<Game>.Instance.Player.AdsRemoved;
			OnAdBannerDestroyed += CreepAdsManager_OnAdBannerDestroyed;
			// A resume starts a new ads session: session counters reset, and the day counters too
			// once a day has passed; after any resume or quit the install no longer counts as a
			// first session.
			Singleton<ArgoApp>.Instance.ApplicationResume += () =>
			{
				ShowAdsHelper.RefreshSessionsCounter();
				ShowAdsHelper.IsFirstSession = false;
			};
			Singleton<ArgoApp>.Instance.ApplicationQuit += () =>
			{
				ShowAdsHelper.IsFirstSession = false;
			};
			ShowAdsHelper.RefreshSessionsCounter();
			// Persists the selection indexes only when the app goes into the background (pause is
			// true); resuming does nothing here.
			Singleton<ArgoApp>.Instance.ApplicationPause += (pause) =>
			{
				if (pause)
				{
					AdsSelectionStrategy.SaveIndexes();
				}
			};
			base.Init(root);
			// The banner is shown only through AdMob (ShowGoogleAdsBanner).
			SetBannerProviders(new HashSet<AdsProviderType> { AdsProviderType.GoogleAds });
		}
		public bool IsSoundEnable { get; set; }
		public override bool IsRewardedVideoEnabled
		{
			get
			{
				return true;
			}
		}
		public Coroutine ShowRewardedVideoWithWaiting(AdsProviderType rewardedVideo, Action<ShowRewardedVideoOperation> callback)
		{
			return StartCoroutine(showCreepsRewardedVideoWaiting(rewardedVideo, callback));
		}
		IEnumerator showCreepsRewardedVideoWaiting(AdsProviderType rewardedVideo, Action<ShowRewardedVideoOperation> callback)
		{
			Singleton<InteractiveUIManager>.Instance.BlockUI();
			var musicVolume = PrefabSingleton<CreepsAudio, CreepsAudio.CreepsAudioSingletonPrefabPath>.Instance.VolumeAdjusting;
			// Records whether music was audible before muting; it is not reset after the ad.
			IsSoundEnable = musicVolume > 0;
			PrefabSingleton<CreepsAudio, CreepsAudio.CreepsAudioSingletonPrefabPath>.Instance.VolumeAdjusting = 0;
			ShowRewardedVideoOperation operation = null;
			// operation is assigned only inside the response callback, so it comes from the
			// provider's result before WaitOperations runs.
			yield return showRewardedVideo(rewardedVideo, (response) =>
			{
				operation = new ShowRewardedVideoOperation(this, response);
			});
			yield return this.WaitOperations(operation);
			PrefabSingleton<CreepsAudio, CreepsAudio.CreepsAudioSingletonPrefabPath>.Instance.VolumeAdjusting = musicVolume;
			Singleton<InteractiveUIManager>.Instance.UnblockUI();
			callback(operation);
		}
		Coroutine showRewardedVideo(AdsProviderType adsProviderType, Action<AdsResponse> action)
		{
			return StartCoroutine(ShowRewardedVideo((response) =>
			{
				global::ArgoFramework.DebugController.Log(string.Format("show rewarded video is {0} in {1}",
					response.IsSuccess ? "succeeded" : "failed", response.ProviderType));
				if (action != null)
				{
					action(response);
				}
			}, adsProviderType));
		}
		public Coroutine ShowCreepsInterstitialWithWaiting(AdsProviderType adsProviderType)
		{
			return StartCoroutine(showCreepsInterstitialWithWaiting(adsProviderType));
		}
		IEnumerator showCreepsInterstitialWithWaiting(AdsProviderType adsProviderType)
		{
			Singleton<InteractiveUIManager>.Instance.BlockUI();
			var musicVolume = PrefabSingleton<CreepsAudio, CreepsAudio.CreepsAudioSingletonPrefabPath>.Instance.VolumeAdjusting;
			IsSoundEnable = musicVolume > 0;
			PrefabSingleton<CreepsAudio, CreepsAudio.CreepsAudioSingletonPrefabPath>.Instance.VolumeAdjusting = 0;
			ShowInterstialOperation operation = null;
			yield return showCreepsInterstitial(adsProviderType, (response) =>
			{
				operation = new ShowInterstialOperation(this, response, 30);
			});
			yield return this.WaitOperations(operation);
			PrefabSingleton<CreepsAudio, CreepsAudio.CreepsAudioSingletonPrefabPath>.Instance.VolumeAdjusting = musicVolume;
			Singleton<InteractiveUIManager>.Instance.UnblockUI();
		}
		Coroutine showCreepsInterstitial(AdsProviderType adsProviderType, Action<AdsResponse> action)
		{
			return StartCoroutine(ShowInterstitial((response) =>
			{
				global::ArgoFramework.DebugController.Log(string.Format("show interstitial is {0} in {1}",
					response.IsSuccess ? "succeeded" : "failed", response.ProviderType));
				if (action != null)
				{
					action(response);
				}
			}, adsProviderType));
		}
		/// <summary>
		/// Reloads the banner with the provider that is showing and only logs each result; it does
		/// nothing while no banner is up.
		/// </summary>
		public void UpdateBanner()
		{
			if (showedBanner == AdsProviderType.Undefined)
			{
				return;
			}
			StartCoroutine(UpdateBanners((responses) =>
			{
				foreach (var response in responses)
				{
					global::ArgoFramework.DebugController.Log(string.Format("update banner is {0} in {1}",
						(response.IsSuccess ? "succeeded" : "failed"), response.ProviderType));
				}
			}, showedBanner));
		}
		public void ShowGoogleAdsBanner(bool force = false)
		{
			global::ArgoFramework.DebugController.Log(string.Format("start show ga banner"));
			StartCoroutine(showBanner(force, AdsProviderType.GoogleAds));
		}
		IEnumerator showBanner(bool force, AdsProviderType adsProviderType, Action<AdsResponse> action = null)
		{
			global::ArgoFramework.DebugController.Log(string.Format("start show banner[{0}]", adsProviderType));
			// Check is show banner finished
			if (showedBanner != AdsProviderType.Undefined)
			{
				// Without force a visible banner is never replaced; with force the same provider
				// is still skipped, and a different one makes the current banner hide first.
				// Example: GoogleAds showing, force true, GoogleAds requested, so it aborts.
				if (!force || adsProviderType == showedBanner)
				{
					// has already showed ads but don't need switch type
					// abort showing
					yield break;
				}
				// need switch type
				// hide ads banner
				yield return StartCoroutine(HideBanner((response) =>
				{
					global::ArgoFramework.DebugController.Log(string.Format("hide banner is {0} in {1}",
						response.IsSuccess ? "succeeded" : "failed", response.ProviderType));

				}, showedBanner));
			}
			// The remote banner rules cap the shows.
			if (!ShowAdsHelper.CouldShowBanner())
			{
				// CouldShowBanner counts the banner as shown when it returns true, even if the
				// show below then fails.
				yield break;
			}
			// show
			yield return StartCoroutine(Singleton<CreepAdsManager>.Instance.ShowBanner((response) =>
			{
				global::ArgoFramework.DebugController.Log(string.Format("show banner is {0} in {1}",
					response.IsSuccess ? "succeeded" : "failed", response.ProviderType));
				if (response.IsSuccess)
				{
					// Only a successful show is recorded, so after a failure the next call tries
					// again instead of stopping at the early exit.
					showedBanner = adsProviderType;
				}
				if (action != null)
				{
					action(response);
				}
			}, adsProviderType));
		}
		/// <summary>
		/// Clearing the record lets the next showBanner call display a new banner and makes
		/// UpdateBanner a no-op until then.
		/// </summary>
		private void CreepAdsManager_OnAdBannerDestroyed(AdsProviderType adstype)
		{
			showedBanner = AdsProviderType.Undefined;
		}
	}
}
