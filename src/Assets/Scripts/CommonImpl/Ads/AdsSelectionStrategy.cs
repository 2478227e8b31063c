/*
 * Keeps one shared selection strategy for ad providers: two sequences of provider groups, one for
 * interstitials and one for rewarded videos, each held in a FixatedCollection whose current group
 * is scanned when a provider is picked. A static Var carries the strategy as a dictionary.
 * Whenever that value changes, onValueChanged rebuilds Current and hands the set of providers to
 * CreepAdsManager. If PlayerPrefs hold an equal strategy saved less than a day ago, it also
 * restores the saved group indexes, which SaveIndexes writes together with the strategy and a UTC
 * tick timestamp.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core;
using Assets.ArgoFramework.Scripts.Core.Ads;
using Assets.ArgoFramework.Scripts.Core.Collections;
using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.VarServers.Serialization;
using Assets.ArgoFramework.Scripts.Core.VarServers.Vars;
using UnityEngine;

namespace Assets.Scripts.CommonImpl.Ads
{
    public sealed class AdsSelectionStrategy : IVarSerializable
    {
        /// <summary>
        /// PlayerPrefs keys shared by SaveIndexes and onValueChanged: the date is stored as a
        /// tick-count string, the strategy as MiniJSON text and the two indexes as ints.
        /// </summary>
        public const string AdsSelectionStrategyDateKey = "AdsSelectionStrategyDate";
        public const string LastAdsSelectionStrategyKey = "LastAdsSelectionStrategy";
        public const string LastInterstitialIndexKey = "LastInterstitialIndex";
        public const string LastRewardedIndexKey = "LastRewardedIndex";
        /// <summary>
        /// Keys of the serialized dictionary, used by both ToDictionary and FromDictionary.
        /// </summary>
        private const string Rewarded_KEY = "r";
        private const string Interstitial_KEY = "i";
        private const string ShouldSaveRewardedOrded_KEY = "sr";

        #region Var

        /// <summary>
        /// Holds the serialized strategy. A null value makes Current fall back to _default, and
        /// every change goes through onValueChanged.
        /// </summary>
        public static readonly Var<Dictionary<string, object>> Var;

        static AdsSelectionStrategy()
        {
            // _default has to exist before Var, because it supplies Var's initial value and is the
            // fallback for a null or unreadable value. Each of its two sequences has a single
            // group that contains only Undefined.
            _default = new AdsSelectionStrategy
            {
                interstitialAds = new FixatedCollection<List<AdsProviderType>>(new List<List<AdsProviderType>> {new List<AdsProviderType> {AdsProviderType.Undefined}}),
                rewardedVideoAds = new FixatedCollection<List<AdsProviderType>>(new List<List<AdsProviderType>> {new List<AdsProviderType> {AdsProviderType.Undefined}})
            };
            _default.init();

            Var = new Var<Dictionary<string, object>>("AdsSelectionStrategy", _default.ToDictionary());
            Var.ValueChanged += onValueChanged;
            // Called once directly so that Current is set as soon as the type is initialized,
            // without depending on whether ValueChanged fires for the initial value.
            onValueChanged();
        }

        #endregion

        #region Singleton

        private static readonly AdsSelectionStrategy _default;
        private FixatedCollection<List<AdsProviderType>> interstitialAds;
        private FixatedCollection<List<AdsProviderType>> rewardedVideoAds;
        /// <summary>
        /// Decides whether the rewarded index is saved and restored. It is not compared by equals,
        /// so two strategies that differ only in this flag count as equal.
        /// </summary>
        private bool shouldSaveRewardedOrder;

        /// <summary>
        /// Instances are created only inside this class: the default, plus those rebuilt through
        /// VarSerializableUtils.FromDictionary in onValueChanged and getLastStrategy.
        /// </summary>
        private AdsSelectionStrategy()
        {
        }

        public static AdsSelectionStrategy Current { get; private set; }

        #endregion

        /// <summary>
        /// Calls GetNext once on each sequence after it is built. Both the default and every
        /// deserialized instance pass through here before the Select methods read Current.
        /// </summary>
        private void init()
        {
            interstitialAds.GetNext();
            rewardedVideoAds.GetNext();
        }

        #region IVarSerializable

        public FixatedCollection<List<AdsProviderType>> InterstitialAds
        {
            get { return interstitialAds; }
        }

        public FixatedCollection<List<AdsProviderType>> RewardedVideoAds
        {
            get { return rewardedVideoAds; }
        }

        public Dictionary<string, object> ToDictionary()
        {
            var dic = new Dictionary<string, object>();
            dic[Interstitial_KEY] = adsToList(interstitialAds);
            dic[Rewarded_KEY] = adsToList(rewardedVideoAds);

            // Stored as long 1 or 0, which matches the long cast in FromDictionary.
            dic[ShouldSaveRewardedOrded_KEY] = shouldSaveRewardedOrder ? 1L : 0L;

            return dic;
        }

        public void FromDictionary(Dictionary<string, object> dic)
        {
            // A missing i or r key, or an element of another shape, throws here. Both callers
            // catch the exception and fall back to _default.
            interstitialAds = new FixatedCollection<List<AdsProviderType>>(adsFromList((IList) dic[Interstitial_KEY]));
            rewardedVideoAds = new FixatedCollection<List<AdsProviderType>>(adsFromList((IList) dic[Rewarded_KEY]));

            if (dic.ContainsKey(ShouldSaveRewardedOrded_KEY))
                shouldSaveRewardedOrder = (long) dic[ShouldSaveRewardedOrded_KEY] > 0; //Для обратной совместимости
            else
                shouldSaveRewardedOrder = false;

            init();
        }

        #endregion

        /// <summary>
        /// Scans the current interstitial group in order and returns the first provider whose first
        /// processing type is Loaded. The sequence moves to its next group only on success.
        /// Example: in group [A, B] with only B loaded, B is returned and the sequence advances. If
        /// nothing is loaded, the result is Undefined and the group stays the same.
        /// </summary>
        public AdsProviderType SelectIntestitial()
        {
            foreach (var ads in interstitialAds.Current)
            {
                if (Singleton<CreepAdsManager>.Instance.GetInterstitialAdsProcessingTypes(ads)[0] == AdsProcessingType.Loaded)
                {
                    interstitialAds.GetNext();
                    return ads;
                }
            }

            return AdsProviderType.Undefined;
        }

        /// <summary>
        /// Runs the same scan over the current rewarded group but skips exclude and never advances;
        /// callers move on with NextRewardedVideoGroup. With the default exclude of Undefined,
        /// Undefined entries are skipped, so the default strategy yields Undefined.
        /// </summary>
        public AdsProviderType SelectRewardedVideo(AdsProviderType exclude = AdsProviderType.Undefined)
        {
            foreach (var ads in rewardedVideoAds.Current)
            {
                if (ads == exclude)
                    continue;
                if (Singleton<CreepAdsManager>.Instance.GetRewardedVideoAdsProcessingTypes(ads)[0] == AdsProcessingType.Loaded)
                    return ads;
            }

            return AdsProviderType.Undefined;
        }

        public void NextRewardedVideoGroup()
        {
            rewardedVideoAds.GetNext();
        }

        public static void SaveIndexes()
        {
            // Nothing is written, not even the indexes, when an equal strategy was saved less than
            // a day ago. The stored date therefore keeps the time of the first save, and the
            // one-day window runs from it. Example: a save 20 hours old with equal groups returns
            // early, while one 25 hours old rewrites every key.
            if (PlayerPrefs.HasKey(AdsSelectionStrategyDateKey) && PlayerPrefs.HasKey(LastAdsSelectionStrategyKey))
            {
                // The ticks came from DateTime.UtcNow, so rebuilding a DateTime from them and
                // subtracting it from UtcNow gives the elapsed time. A non-numeric string throws
                // in long.Parse.
                var delta = DateTime.UtcNow - new DateTime(long.Parse(PlayerPrefs.GetString(AdsSelectionStrategyDateKey)));
                if (delta < TimeSpan.FromDays(1))
                {
                    var lastStrategy = getLastStrategy();
                    if (lastStrategy.equals(Current))
                        return;
                }
            }

            PlayerPrefs.SetString(AdsSelectionStrategyDateKey, DateTime.UtcNow.Ticks.ToString());
            PlayerPrefs.SetString(LastAdsSelectionStrategyKey, MiniJSON.Serialize(Current.ToDictionary()));
            PlayerPrefs.SetInt(LastInterstitialIndexKey, Current.InterstitialAds.CurrentIndex);
            if (Current.shouldSaveRewardedOrder)
                PlayerPrefs.SetInt(LastRewardedIndexKey, Current.RewardedVideoAds.CurrentIndex);
        }

        public override string ToString()
        {
            return MiniJSON.Serialize(ToDictionary());
        }

        private static List<object> adsToList(FixatedCollection<List<AdsProviderType>> ads)
        {
            // Converts every group in OriginCollection, whatever the current position, into a list
            // of longs, because MiniJSON gives integers back as long. Example: [[1, 2]] becomes
            // [[1L, 2L]].
            var listDeeper = new List<object>(ads.Count);
            foreach (var d in ads.OriginCollection)
            {
                var list = new List<object>(d.Count);
                foreach (var i in d)
                    list.Add((long) (int) i);
                listDeeper.Add(list);
            }
            return listDeeper;
        }

        private static IEnumerable<List<AdsProviderType>> adsFromList(IList list)
        {
            // Reverses adsToList. Each outer element must be a List<object> of boxed longs,
            // because the cast goes to long first and then to int; an element boxed as int throws
            // InvalidCastException.
            var listDeepper = new List<List<AdsProviderType>>(list.Count);
            foreach (List<object> l in list)
            {
                var listDeep = new List<AdsProviderType>(list.Count);
                foreach (var o in l)
                    listDeep.Add((AdsProviderType)(int)(long)o);
                listDeepper.Add(listDeep);
            }
            
            return listDeepper;
        }

        private static void onValueChanged()
        {
            if (Var.Value == null)
            {
                Current = _default;
                return;
            }

            AdsSelectionStrategy value;
            try
            {
                value = VarSerializableUtils.FromDictionary(
                    Var.Value,
                    () => new AdsSelectionStrategy());
            }
            catch (Exception exception)
            {
                ExceptionHelper.MaybeThrow(exception);
                value = _default;
            }

            // When the incoming strategy is equal, the existing Current instance is kept, so its
            // current group positions survive a Var update that changes nothing.
            if (Current == null || !Current.equals(value))
            {
                Current = value;
            }

            // PlayerPrefs and CreepAdsManager are used only in play mode.
            if (Application.isPlaying)
            {
                updateAdsProviders();
                // Indexes are restored only when both keys exist, the save is less than a day old
                // and the saved strategy equals Current. Otherwise the positions set by init stay.
                if (!PlayerPrefs.HasKey(AdsSelectionStrategyDateKey) || !PlayerPrefs.HasKey(LastAdsSelectionStrategyKey))
                    return;

                if (DateTime.UtcNow - new DateTime(long.Parse(PlayerPrefs.GetString(AdsSelectionStrategyDateKey))) >= TimeSpan.FromDays(1))
                    return;

                var lastStrategy = getLastStrategy();
                if (lastStrategy.equals(Current))
                {
                    // An index key that is missing reads as 0.
                    Current.InterstitialAds.CurrentIndex = PlayerPrefs.GetInt(LastInterstitialIndexKey, 0);
                    if (Current.shouldSaveRewardedOrder)
                        Current.RewardedVideoAds.CurrentIndex = PlayerPrefs.GetInt(LastRewardedIndexKey, 0);
                }
            }
        }

        private static AdsSelectionStrategy getLastStrategy()
        {
            AdsSelectionStrategy lastStrategy;
            // Any exception while parsing or rebuilding the saved text goes to
            // ExceptionHelper.MaybeThrow and then yields _default.
            var lastStrStr = PlayerPrefs.GetString(LastAdsSelectionStrategyKey, string.Empty);
            try
            {
                lastStrategy = VarSerializableUtils.FromDictionary((Dictionary<string, object>) MiniJSON.Deserialize(lastStrStr),
                    () => new AdsSelectionStrategy());
            }
            catch (Exception exception)
            {
                ExceptionHelper.MaybeThrow(exception);
                lastStrategy = _default;
            }
            return lastStrategy;
        }

        private bool equals(AdsSelectionStrategy selectionStrategy)
        {
            if (selectionStrategy == null)
                return false;
            return collectionEquals(interstitialAds, selectionStrategy.interstitialAds) &&
                   collectionEquals(rewardedVideoAds, selectionStrategy.rewardedVideoAds);
        }

        private bool collectionEquals(FixatedCollection<List<AdsProviderType>> collection1, FixatedCollection<List<AdsProviderType>> collection2)
        {
            // A null group list on either side makes the sequences unequal, even when both sides
            // are null.
            if (collection1.OriginCollection == null || collection2.OriginCollection == null)
                return false;

            return ListHelper.Equals<List<AdsProviderType>>(collection1.OriginCollection, collection2.OriginCollection, ListHelper.Equals<AdsProviderType>);
        }

        private static void updateAdsProviders()
        {
            // The HashSets merge providers across groups. Example: groups [[A, B], [B, C]]
            // register {A, B, C}.
            var interstitialProviders = new HashSet<AdsProviderType>();
            var rewardedProviders = new HashSet<AdsProviderType>();

            foreach (var d in Current.InterstitialAds.OriginCollection)
                for (var i = 0; i < d.Count; i++)
                    interstitialProviders.Add(d[i]);

            Singleton<CreepAdsManager>.Instance.SetInterstitialProviders(interstitialProviders);

            foreach (var d in Current.RewardedVideoAds.OriginCollection)
                for (var i = 0; i < d.Count; i++)
                    rewardedProviders.Add(d[i]);

            Singleton<CreepAdsManager>.Instance.SetRewardedVideosProviders(rewardedProviders);
        }
    }
}
