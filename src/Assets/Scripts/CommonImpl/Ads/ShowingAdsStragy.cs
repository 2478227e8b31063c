/*
 * Holds the remotely configured rules for when ads may appear, one set for interstitials and one
 * for banners. Each set arrives as a dictionary in a framework Var; the static constructor
 * registers defaults and change handlers, then runs both handlers once so CurrentInterstitial and
 * CurrentBanner are set before first use. A handler parses the dictionary with
 * VarSerializableUtils and swaps the current rules only when they differ, falling back to the
 * defaults on null or a parse error. ShowAdsStep entries map score thresholds to session counts.
 */
namespace Assets.Scripts.CommonImpl.Ads
{
	using System;
	using System.Collections.Generic;
	using ArgoFramework.Scripts.Core;
	using ArgoFramework.Scripts.Core.Helpers;
	using ArgoFramework.Scripts.Core.VarServers.Serialization;
	using ArgoFramework.Scripts.Core.VarServers.Vars;
	/// <summary>
	/// Orders by Score alone, so sorting a step list puts thresholds in ascending order.
	/// </summary>
	public class ShowAdsStep : IVarSerializable, IComparable<ShowAdsStep>
	{
		const string _S_KEY = "s";
		const string _C_KEY = "c";
		public int Score;
		public int SessionsCount;
		Dictionary<string, object> IVarSerializable.ToDictionary()
		{
			var dic = new Dictionary<string, object>();
			// Stored as long so that FromDictionary's unboxing through long matches the type
			// written here.
			dic[_S_KEY] = (long)Score;
			dic[_C_KEY] = (long)SessionsCount;
			return dic;
		}
		void IVarSerializable.FromDictionary(Dictionary<string, object> dic)
		{
			Score = (int)(long)dic[_S_KEY];
			SessionsCount = (int)(long)dic[_C_KEY];
		}
		public int CompareTo(ShowAdsStep other)
		{
			return Score.CompareTo(other.Score);
		}
	}
	public sealed class ShowingAdsStragy : IVarSerializable
	{
		const string MaxAdsInSession_KEY = "ms";
		const string MaxAdsInDay_KEY = "md";
		const string ShowAdsSteps_KEY = "s";
		const string SessionsWithoutAds_KEY = "w";
		const string NewUserSessionsWithoutAds_KEY = "n";
		const string SessionsCountForAvgScore_KEY = "a";
		int maxAdsInSessionCount;
		int maxAdsInDayCount;
		int newUserSessionsWithoutAdsCount;
		int sessionsWithoutAdsCount;
		int sessionsCountForAvgScore;
		List<ShowAdsStep> showAdsSteps;
		const string Position_KEY = "p";
		ShowingAdsPosition position;
		/// <summary>
		/// Private, so instances come only from the defaults or from the parsing factories below.
		/// </summary>
		ShowingAdsStragy() { }
		public static readonly Var<Dictionary<string, object>> InterstitialVar;
		public static readonly Var<Dictionary<string, object>> BannerVar;
		static readonly ShowingAdsStragy _default;
		static ShowingAdsStragy()
		{
			// Defaults: no session or day limit (-1), no sessions without ads, shown after the
			// menu, and one step with Score 0 and SessionsCount 1.
			_default = new ShowingAdsStragy()
			{
				maxAdsInDayCount = -1,
				maxAdsInSessionCount = -1,
				position = ShowingAdsPosition.AfterShowMenu,
				showAdsSteps = new List<ShowAdsStep>()
				{
					{
						new ShowAdsStep()
						{
							SessionsCount = 1
						}
					}
				}
			};
			// Both Vars start from the same default dictionary and differ only by key name.
			InterstitialVar = new Var<Dictionary<string, object>>("ShowingAdsStragy", _default.ToDictionary());
			BannerVar = new Var<Dictionary<string, object>>("ShowingAdsStragyBanner", _default.ToDictionary());
			InterstitialVar.ValueChanged += onInterstitialValueChanged;
			BannerVar.ValueChanged += onBannerValueChanged;
			onInterstitialValueChanged();
			onBannerValueChanged();
		}
		public static ShowingAdsStragy CurrentInterstitial { get; private set; }
		public static ShowingAdsStragy CurrentBanner { get; private set; }
		public int MaxAdsInSessionCount { get { return maxAdsInSessionCount; } }
		public int MaxAdsInDayCount { get { return maxAdsInDayCount; } }
		public int SessionsWithoutAdsCount { get { return sessionsWithoutAdsCount; } }
		public int NewUserSessionsWithoutAdsCount { get { return newUserSessionsWithoutAdsCount; } }
		public int SessionsCountForAvgScore { get { return sessionsCountForAvgScore; } }
		public ShowingAdsPosition Position { get { return position; } }
		/// <summary>
		/// Steps are sorted by ascending Score, so the last step whose Score is below avgScore
		/// wins. Example: steps (0,1), (100,3), (500,5) and avgScore 200 give 3; avgScore 0 gives
		/// the fallback 1 because no Score is below 0.
		/// </summary>
		public int GetAdsSessionsCount(long avgScore)
		{
			var sessionsCount = 1;
			foreach (var step in showAdsSteps)
			{
				if (step.Score < avgScore)
				{
					sessionsCount = step.SessionsCount;
				}
			}
			return sessionsCount;
		}
		public static bool Equals(ShowingAdsStragy first, ShowingAdsStragy second)
		{
			return (object.ReferenceEquals(first, null) && object.ReferenceEquals(second, null)) ||
				(!object.ReferenceEquals(first, null) && !object.ReferenceEquals(second, null) &&
				first.maxAdsInDayCount == second.maxAdsInDayCount &&
				first.maxAdsInSessionCount == second.maxAdsInSessionCount &&
				first.sessionsWithoutAdsCount == second.sessionsWithoutAdsCount &&
				first.newUserSessionsWithoutAdsCount == second.newUserSessionsWithoutAdsCount &&
				first.sessionsCountForAvgScore == second.sessionsCountForAvgScore &&
				first.position == second.position &&
				ListHelper.EqualsWithoutPosition<ShowAdsStep>(first.showAdsSteps, second.showAdsSteps));
		}
		public override string ToString()
		{
			return MiniJSON.Serialize(ToDictionary());
		}
		public Dictionary<string, object> ToDictionary()
		{
			var dic = new Dictionary<string, object>();
			dic[MaxAdsInDay_KEY] = (long)maxAdsInDayCount;
			dic[MaxAdsInSession_KEY] = (long)maxAdsInSessionCount;
			dic[NewUserSessionsWithoutAds_KEY] = (long)newUserSessionsWithoutAdsCount;
			dic[SessionsWithoutAds_KEY] = (long)sessionsWithoutAdsCount;
			dic[SessionsCountForAvgScore_KEY] = (long)sessionsCountForAvgScore;
			dic[ShowAdsSteps_KEY] = VarSerializableUtils.ToObjectList<ShowAdsStep>(showAdsSteps);
			dic[Position_KEY] = (long)position;
			return dic;
		}
		public void FromDictionary(Dictionary<string, object> dic)
		{
			// ms, md and n are optional and keep their current values when missing; w, a, s and p
			// are required, and a missing one throws KeyNotFoundException.
			if (dic.ContainsKey(MaxAdsInDay_KEY))
			{
				maxAdsInDayCount = (int)(long)dic[MaxAdsInDay_KEY];
			}
			if (dic.ContainsKey(MaxAdsInSession_KEY))
			{
				maxAdsInSessionCount = (int)(long)dic[MaxAdsInSession_KEY];
			}
			if (dic.ContainsKey(NewUserSessionsWithoutAds_KEY))
			{
				newUserSessionsWithoutAdsCount = (int)(long)dic[NewUserSessionsWithoutAds_KEY];
			}
			sessionsWithoutAdsCount = (int)(long)dic[SessionsWithoutAds_KEY];
			sessionsCountForAvgScore = (int)(long)dic[SessionsCountForAvgScore_KEY];
			showAdsSteps = VarSerializableUtils.FromObjectList<ShowAdsStep>((List<object>)dic[ShowAdsSteps_KEY]);
			// Enum values travel as long and are cast back through int.
			position = (ShowingAdsPosition)(int)(long)dic[Position_KEY];

			// Sorting here is what GetAdsSessionsCount relies on.
			showAdsSteps.Sort();
		}

		static void onInterstitialValueChanged()
		{
			if (InterstitialVar.Value == null)
			{
				CurrentInterstitial = _default;
			}
			else
			{
				ShowingAdsStragy filterInput;
				try
				{
					// The factory supplies a fresh instance, whose fields start at 0.
					filterInput = VarSerializableUtils.FromDictionary<ShowingAdsStragy>(InterstitialVar.Value, () => new ShowingAdsStragy());
				}
				catch (Exception exc)
				{
					// If MaybeThrow returns, the broken config is replaced by the defaults.
					ExceptionHelper.MaybeThrow(exc);
					filterInput = _default;
				}
				// Keeps the existing instance when the parsed rules are equal.
				if (!Equals(CurrentInterstitial, filterInput))
				{
					CurrentInterstitial = filterInput;
				}
			}
		}
		/// <summary>
		/// Same steps as the interstitial handler, applied to BannerVar and CurrentBanner.
		/// </summary>
		static void onBannerValueChanged()
		{
			if (BannerVar.Value == null)
			{
				CurrentBanner = _default;
			}
			else
			{
				ShowingAdsStragy filterInput;
				try
				{
					filterInput = VarSerializableUtils.FromDictionary<ShowingAdsStragy>(BannerVar.Value, () => new ShowingAdsStragy());
				}
				catch (Exception exc)
				{
					ExceptionHelper.MaybeThrow(exc);
					filterInput = _default;
				}
				if (!Equals(CurrentBanner, filterInput))
				{
					CurrentBanner = filterInput;
				}
			}
		}
	}
}
