/*
 * Gates interstitial and banner shows with counters checked against the remote ShowingAdsStragy
 * rules. Per-session counts live in static fields that RefreshSessionsCounter zeroes, while
 * per-day counts and the first-session flag are kept in PlayerPrefs and cached in memory after
 * their first read. tryShowAds is the only place that advances currentSession, so both it and
 * CouldShowBanner depend on how many interstitial attempts happened at the configured position.
 * Each passing check raises its own session and day counters before the ad is shown.
 */
namespace Assets.Scripts.CommonImpl.Ads
{
	using System;
	using ArgoFramework.Scripts.Core.Ads;
	using ArgoFramework.Scripts.Core.Singletons;
	using ArgoFramework.Scripts.Core.SyncCodes;
	using Assets.Scripts.Scenes;
	public class ShowAdsHelper
	{
		const string IsFirstSessionKey = "IsFirstSession";
		const string AdsInDayShowedKey = "AdsInDayShowed";
		const string BannersInDayShowedKey = "BannersInDayShowed";
		const string AdsInDaySetDateKey = "AdsInDaySetDate";
		static int currentSession;
		static int adsInSessionShowed;
		static int bannersInSessionShowed;
		/// <summary>
		/// Null until first read, then mirrors the PlayerPrefs value; a missing key reads as 0.
		/// </summary>
		static int? adsInDayShowed;
		static int? bannersInDayShowed;
		public static int AdsInDayShowed
		{
			get
			{
				if (!adsInDayShowed.HasValue)
				{
					if (UnityEngine.PlayerPrefs.HasKey(AdsInDayShowedKey))
					{
						adsInDayShowed = UnityEngine.PlayerPrefs.GetInt(AdsInDayShowedKey);
					}
					else
					{
						adsInDayShowed = 0;
					}
				}
				return adsInDayShowed.Value;
			}
			set
			{
				// Writes to PlayerPrefs only when the value actually changes.
				if (!adsInDayShowed.HasValue || adsInDayShowed.Value != value)
				{
					adsInDayShowed = value;
					UnityEngine.PlayerPrefs.SetInt(AdsInDayShowedKey, adsInDayShowed.Value);
				}
			}
		}
		public static int BannersInDayShowed
		{
			get
			{
				if (!bannersInDayShowed.HasValue)
				{
					if (UnityEngine.PlayerPrefs.HasKey(BannersInDayShowedKey))
					{
						bannersInDayShowed = UnityEngine.PlayerPrefs.GetInt(BannersInDayShowedKey);
					}
					else
					{
						bannersInDayShowed = 0;
					}
				}
				return bannersInDayShowed.Value;
			}
			set
			{
				if (!bannersInDayShowed.HasValue || bannersInDayShowed.Value != value)
				{
					bannersInDayShowed = value;
					UnityEngine.PlayerPrefs.SetInt(BannersInDayShowedKey, bannersInDayShowed.Value);
				}
			}
		}
		static bool isFirstSession = true;
		public static bool IsFirstSession
		{
			get
			{
				// The key's presence, not its stored value, marks a returning user.
				if (isFirstSession && UnityEngine.PlayerPrefs.HasKey(IsFirstSessionKey))
				{
					isFirstSession = false;
				}
				return isFirstSession;
			}
			set
			{
				// Assigning true does nothing; the flag can only be cleared, and clearing writes
				// the key that later launches detect.
				if (!value)
				{
					isFirstSession = false;
					UnityEngine.PlayerPrefs.SetInt(IsFirstSessionKey, 0);
				}
			}
		}
		static readonly TimeSpan OneDayTimeSpan = TimeSpan.FromDays(1);
		public static void RefreshSessionsCounter()
		{
			currentSession = 0;
			bannersInSessionShowed = 0;
			adsInSessionShowed = 0;
			// Day counters reset on a rolling one-day window from the last reset, not at midnight.
			// Example: stamp stored 20 hours ago keeps the counts; 25 hours ago or no stamp stores
			// now and zeroes both day counters.
			if (UnityEngine.PlayerPrefs.HasKey(AdsInDaySetDateKey))
			{
				var setTime = new DateTime(long.Parse(UnityEngine.PlayerPrefs.GetString(AdsInDaySetDateKey)), DateTimeKind.Utc);
				if (DateTime.UtcNow - setTime < OneDayTimeSpan)
				{
					return;
				}
			}
			UnityEngine.PlayerPrefs.SetString(AdsInDaySetDateKey, DateTime.UtcNow.Ticks.ToString());
			AdsInDayShowed = 0;
			BannersInDayShowed = 0;
		}
		public static bool CouldShowBanner()
		{
			// currentSession is only raised by tryShowAds, so banners depend on interstitial
			// attempts. The check uses bannersInSessionShowed and BannersInDayShowed, the banner
			// counters. A negative max means unlimited.
			bool couldShow = ((IsFirstSession && currentSession > ShowingAdsStragy.CurrentBanner.NewUserSessionsWithoutAdsCount) ||
				(!IsFirstSession && currentSession > ShowingAdsStragy.CurrentBanner.SessionsWithoutAdsCount)) &&
				(ShowingAdsStragy.CurrentBanner.MaxAdsInSessionCount < 0 ||
				bannersInSessionShowed < ShowingAdsStragy.CurrentBanner.MaxAdsInSessionCount) &&
				(ShowingAdsStragy.CurrentBanner.MaxAdsInDayCount < 0 ||
					BannersInDayShowed < ShowingAdsStragy.CurrentBanner.MaxAdsInDayCount);
			if (couldShow)
			{
				bannersInSessionShowed++;
				BannersInDayShowed++;
			}
			return couldShow;
		}
		public static UnityEngine.Coroutine TryShowAds(ShowingAdsPosition position)
		{
			return Singleton<SyncCode>.Instance.StartCoroutine(tryShowAds(position));
		}
		static System.Collections.IEnumerator tryShowAds(ShowingAdsPosition position)
		{
			// Calls for any other position return without counting a session.
			if (position != ShowingAdsStragy.CurrentInterstitial.Position)
			{
				yield break;
			}
			currentSession++;
			// Example: first session, NewUserSessionsWithoutAdsCount 2, no caps: calls 1 and 2
			// fail, call 3 passes because 3 > 2, provided the player's SessionsForAds is 0.
			bool couldShow = ((IsFirstSession && currentSession > ShowingAdsStragy.CurrentInterstitial.NewUserSessionsWithoutAdsCount) ||
				(!IsFirstSession && currentSession > ShowingAdsStragy.CurrentInterstitial.SessionsWithoutAdsCount)) &&
				(ShowingAdsStragy.CurrentInterstitial.MaxAdsInSessionCount < 0 ||
				adsInSessionShowed < ShowingAdsStragy.CurrentInterstitial.MaxAdsInSessionCount) &&
				(ShowingAdsStragy.CurrentInterstitial.MaxAdsInDayCount < 0 ||
				AdsInDayShowed < ShowingAdsStragy.CurrentInterstitial.MaxAdsInDayCount) && Singleton<Game>.Instance.Player.SessionsForAds == 0;
			// The selection strategy may still return Undefined, in which case nothing is counted
			// or shown.
			var interstitial = !couldShow ? AdsProviderType.Undefined : AdsSelectionStrategy.Current.SelectIntestitial();
			if (interstitial != AdsProviderType.Undefined)
			{
				// Counters rise before the show, so a failed interstitial still uses up a slot.
				adsInSessionShowed++;
				AdsInDayShowed++;
				yield return Singleton<CreepAdsManager>.Instance.ShowCreepsInterstitialWithWaiting(interstitial);
			}
		}
	}
}
