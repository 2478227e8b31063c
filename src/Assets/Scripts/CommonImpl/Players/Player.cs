/*
 * Holds one player's saved progress (purchases, coins, sapphires, boosters, per-level results,
 * statistics, reached achievements, gift progress, sound and music settings) and writes it to and
 * reads it from a binary stream in one fixed field order. Statistic changes flow through
 * onStatisticValueChanged, which flags social data for update and records any achievement whose
 * progress reaches 100. Coin, sapphire and booster writes set a change flag that IsEmpty reads,
 * and Append merges a second player's data into this one. The current level index is kept by
 * SharedPlayer, which CurrentLevelResult reads, while IsSatisfy checks a level's unlock condition
 * against the level templates from LevelsController.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Assets.Scripts.CommonImpl.Billing;
using Assets.Scripts.CommonImpl.Players.Boosters;
using Assets.Scripts.CommonImpl.Players.Statistics;
using Assets.Scripts.CommonImpl.SocialPlatforms;
using Assets.Scripts.Scenes;
using Assets.Scripts.Scenes.Gifts;
using Assets.Scripts.Scenes.Levels;
using Assets.ArgoFramework.Scripts.Core.Configuration.BinarySerialization;
using Assets.ArgoFramework.Scripts.Core.Players.Cloud;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using ArgoFramework;
using UnityEngine;

namespace Assets.Scripts.CommonImpl.Players
{
    public class Player : ICloudPlayer
    {
        /// <summary>
        /// These three values are still written and read by Serialize and Deserialize; dropping
        /// them would shift every later field in the stream.
        /// </summary>
        [Obsolete("need remove")]
        private int _currentLevel;
        [Obsolete("need remove")]
        private int _achievedLevel;
        [Obsolete("need remove")]
        private bool _isRated;
        /// <summary>
        /// Starts true for a new player; Append keeps it true only when both merged players have it
        /// true.
        /// </summary>
        private bool _isFirstGame = true;
        /// <summary>
        /// _sessionsForAvgScore and _sumForAvgScore collect scores between averaging rounds in
        /// UpdateAvgScore and go back to zero after each round, while _avgScore keeps the last
        /// computed average and starts at 15.
        /// </summary>
        private int _sessionsForAvgScore;
        private long _sumForAvgScore;
        private long _avgScore = 15;
        private int _sessionsForAds;
        /// <summary>
        /// Set by the coin, sapphire and booster setters and read by IsEmpty; it is also saved, so
        /// a loaded player keeps it.
        /// </summary>
        private bool _changed;
        private readonly Statistic<PlayerStatisticKey> _statistic = new Statistic<PlayerStatisticKey>();
        private List<AchievementKey> _reachedAchievements = new List<AchievementKey>();
        private long _coinsCount;
        private BoostersCollection _boosters;
        private LevelResultCollection _levelResults = new LevelResultCollection();
        private bool _sound = true;
        private bool _music = true;
        /// <summary>
        /// A new player starts with 10 sapphires; IsEmpty does not look at sapphires, so such a
        /// player still counts as empty.
        /// </summary>
        private long _sapphiresCount = 10;
        private List<ProductType> _buyedProductTypes = new List<ProductType>();
        private readonly GiftProgress _giftProgress = new GiftProgress();

        public Player()
        {
            // The boosters get a back reference to this player so their indexer can set _changed.
            _boosters = new BoostersCollection(this);
            _statistic.ValueChanged += onStatisticValueChanged;
            // Marks the first level as achieved on a new player so it is playable from the start;
            // later levels are marked through SharedPlayer.CurrentLevel.
            _levelResults[0].IsAchieved = true;
        }

        #region Serialize

        /// <summary>
        /// The order here must match Deserialize exactly, since the stream carries no field names;
        /// fields appended at the end can be detected by Deserialize when reading older saves.
        /// </summary>
        public void Serialize(System.IO.BinaryWriter writer)
        {
            writer.Write(_currentLevel);
            writer.Write(_achievedLevel);
            writer.WriteEnumList(_buyedProductTypes);
            writer.Write(_isRated);
            writer.Write(_isFirstGame);
            _boosters.Seriazize(writer);
            writer.Write(_coinsCount);
            writer.Write(_sapphiresCount);
            writer.Write(_sessionsForAvgScore);
            writer.Write(_sumForAvgScore);
            writer.Write(_avgScore);
            writer.Write(_sessionsForAds);
            writer.Write(_changed);
            writer.Write(_sound);
            writer.Write(_music);
            _levelResults.Serialize(writer);
            _statistic.Serialize(writer);
            writer.WriteEnumList(_reachedAchievements);
            _giftProgress.Serialize(writer);
        }

        public void Deserialize(System.IO.BinaryReader reader)
        {
            _currentLevel = reader.ReadInt32();
            _achievedLevel = reader.ReadInt32();
            _buyedProductTypes = reader.ReadEnumList<ProductType>();
            _isRated = reader.ReadBoolean();
            _isFirstGame = reader.ReadBoolean();
            _boosters.Deserialize(reader);
            _coinsCount = reader.ReadInt64();
            _sapphiresCount = reader.ReadInt64();
            _sessionsForAvgScore = reader.ReadInt32();
            _sumForAvgScore = reader.ReadInt64();
            _avgScore = reader.ReadInt64();
            _sessionsForAds = reader.ReadInt32();
            _changed = reader.ReadBoolean();
            _sound = reader.ReadBoolean();
            _music = reader.ReadBoolean();
            _levelResults.Deserialize(reader);
            _statistic.Deserialize(reader);
            // If the stored daily-record day is earlier than today's midnight, compared in ticks,
            // the day moves to today and the record resets to 0; these SetValue calls raise
            // ValueChanged and so also run onStatisticValueChanged.
            if (_statistic[PlayerStatisticKey.DailyRecordDay] < DateTime.Now.Date.Ticks)
            {
                _statistic.SetValue(PlayerStatisticKey.DailyRecordDay, DateTime.Now.Date.Ticks);
                _statistic.SetValue(PlayerStatisticKey.DailyRecord, 0);
            }
            //check adding achievements
            _reachedAchievements = reader.PeekChar() != -1 ? reader.ReadEnumList<AchievementKey>() : new List<AchievementKey>();
        
            // Reads the gift progress last, matching its place at the end of Serialize; saves made
            // before it (as before the achievements) keep a new one.
            if (reader.PeekChar() != -1)
                _giftProgress.Deserialize(reader);
        }

        #endregion

        /// <summary>
        /// Adds one session's score and, once sessionsCountForAvgScore sessions are collected,
        /// replaces AvgScore with their integer average and restarts both counters. Example: with a
        /// threshold of 3 and scores 10, 20 and 31, the third call sets 61 / 3 = 20 and resets the
        /// counters to 0. A threshold of 1 or less recomputes on every call.
        /// </summary>
        public void UpdateAvgScore(long score, int sessionsCountForAvgScore)
        {
            SessionsForAvgScore++;
            SumForAvgScore += score;
            if (SessionsForAvgScore < sessionsCountForAvgScore)
            {
                return;
            }
            // Logs the previous average, because AvgScore is only assigned on the next line.
            DebugController.Log("AvgScore: " + _avgScore);
            AvgScore = SumForAvgScore / SessionsForAvgScore;
            SessionsForAvgScore = 0;
            SumForAvgScore = 0;
        }

        /// <summary>
        /// Merges another player into this one: first-game, sound and music flags are ANDed,
        /// purchased products are unioned without duplicates, coins and sapphires take the larger
        /// value, and boosters and each level result merge through their own Append. Statistics,
        /// reached achievements, gift progress and the average-score counters stay as they are
        /// here.
        /// </summary>
        public void Append(Player other)
        {
            DebugController.Log("append other player");
            DebugController.Log(ToString());
            DebugController.Log(other.ToString());

            IsFirstGame = IsFirstGame && other.IsFirstGame;

            foreach (var buyed in other.BuyedProductTypes)
            {
                if (!BuyedProductTypes.Contains(buyed))
                {
                    BuyedProductTypes.Add(buyed);
                }
            }
            Music = Music && other.Music;
            Sound = Sound && other.Sound;
            _boosters.Append(other._boosters);
            // Walks the other player's level results by index and merges each into the result at
            // the same index in this player.
            for (var i = 0; i < other._levelResults.Count; ++i)
            {
                _levelResults[i].Append(other._levelResults[i], false);
            }
            _coinsCount = Math.Max(_coinsCount, other._coinsCount);
            _sapphiresCount = Math.Max(_sapphiresCount, other._sapphiresCount);

            DebugController.Log("result");
            DebugController.Log(ToString());
        }

        public bool IsSatisfy(int level)
        {
            return IsSatisfy(level, LevelResults.StarsSum);
        }

        /// <summary>
        /// A level is open when the given star total reaches the template's NeedStars or when the
        /// template's ProductType has been bought. Example: NeedStars 30 with 25 stars gives false
        /// unless that product is in the purchase list. The one-argument overload passes the star
        /// sum over all level results.
        /// </summary>
        public bool IsSatisfy(int level, long starsCount)
        {
            var template = LevelsController.Instance.Levels[level];
            return template.Condition.NeedStars <= starsCount ||
                   _buyedProductTypes.Contains(template.Condition.ProductType);
        }

        /// <summary>
        /// Builds the multi-line dump that Append writes to the log before and after merging.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("Player:\n");
            sb.AppendFormat("IsFirstGame: {0}\n", IsFirstGame);
            sb.AppendFormat("AdsRemoved: {0}\n", AdsRemoved);
            sb.AppendFormat("Sound: {0}\n", Sound);
            sb.AppendFormat("Music: {0}\n", Music);
            foreach (var item in _boosters)
            {
                sb.AppendFormat("Boosters.{0}: {1}\n", item.Key, item.Value);
            }
            sb.AppendFormat("Coins count: {0}\n", CoinsCount);
            sb.AppendFormat("PurchasedSkins:\n");
            sb.AppendFormat("Results:\n");
            for (var i = 0; i < _levelResults.Count; ++i)
            {
                sb.AppendFormat("\t{0}: {1}\n", i, _levelResults[i]);
            }
            return sb.ToString();
        }

        public Statistic<PlayerStatisticKey> Statistic
        {
            get { return _statistic; }
        }

        public List<AchievementKey> ReachedAchievements
        {
            get { return _reachedAchievements; }
            set { _reachedAchievements = value; }
        }

        public LevelResultCollection LevelResults
        {
            get { return _levelResults; }
        }

        /// <summary>
        /// Indexed by the level number SharedPlayer keeps in PlayerPrefs, not by a field of this
        /// class.
        /// </summary>
        public LevelResult CurrentLevelResult
        {
            get { return _levelResults[SharedPlayer.CurrentLevel]; }
        }

        /// <summary>
        /// Derived from the purchase list, so it is saved and merged together with that list rather
        /// than as a flag of its own.
        /// </summary>
        public bool AdsRemoved
        {
            get { return _buyedProductTypes.Contains(ProductType.RemoveAds); }
        }

        public List<ProductType> BuyedProductTypes
        {
            get { return _buyedProductTypes; }
        }

        public bool IsFirstGame
        {
            get { return _isFirstGame; }
            set { _isFirstGame = value; }
        }

        public int SessionsForAvgScore
        {
            get { return _sessionsForAvgScore; }
            set { _sessionsForAvgScore = value; }
        }

        public long AvgScore
        {
            get { return _avgScore; }
            set { _avgScore = value; }
        }

        public int SessionsForAds
        {
            get { return _sessionsForAds; }
            set { _sessionsForAds = value; }
        }

        public long SumForAvgScore
        {
            get { return _sumForAvgScore; }
            set { _sumForAvgScore = value; }
        }

        public BoostersCollection Boosters
        {
            get { return _boosters; }
        }

        /// <summary>
        /// Writing coins or sapphires sets _changed even when the written value equals the old one,
        /// which makes IsEmpty false.
        /// </summary>
        public long CoinsCount
        {
            get { return _coinsCount; }
            set
            {
                _coinsCount = value;
                _changed = true;
            }
        }

        public long SapphiresCount
        {
            get { return _sapphiresCount; }
            set
            {
                _sapphiresCount = value;
                _changed = true;
            }
        }

        public bool ContainsPig
        {
            get { return false; }
        }

        public bool Sound
        {
            get { return _sound; }
            set { _sound = value; }
        }

        public bool Music
        {
            get { return _music; }
            set { _music = value; }
        }

        /// <summary>
        /// True only for a player that looks untouched: no tracked change, still on the first game,
        /// no RemoveAds purchase, zero coins, and both sound and music on.
        /// </summary>
        public bool IsEmpty
        {
            get { return !_changed && IsFirstGame && !AdsRemoved && _coinsCount == 0 && Sound && Music; }
        }

        public GiftProgress GiftProgress
        {
            get { return _giftProgress; }
        }

        /// <summary>
        /// The setter only raises the stored record and ignores a lower value; the reset for a new
        /// day happens in Deserialize.
        /// </summary>
        public long DaylyRecored
        {
            get { return _statistic[PlayerStatisticKey.DailyRecord]; }
            set { _statistic.SetMaxValue(PlayerStatisticKey.DailyRecord, value); }
        }

        /// <summary>
        /// Runs on every real change of a statistic. It first flags the social manager for an
        /// update, then looks up the achievements registered for that key and adds each not yet
        /// reached whose progress is 100 or more; keys with no registered achievements stop after
        /// the flag.
        /// </summary>
        private void onStatisticValueChanged(PlayerStatisticKey key, long value)
        {
            CreepSocialManager.Instance.NeedUpdateSocial = true;
            if (!AchievementStorage.AllAchievements.ContainsKey(key))
            {
                return;
            }
            foreach (var achievement in AchievementStorage.AllAchievements[key])
            {
                if (_reachedAchievements.Contains(achievement.Key))
                {
                    continue;
                }
                var progress = achievement.GetProgress(this);
                if (progress < 100)
                {
                    continue;
                }
                _reachedAchievements.Add(achievement.Key);
            }
        }
        
        /// <summary>
        /// Booster counts tied to a player: writes through the indexer mark that player changed,
        /// and enumeration exposes the stored int keys as BoosterType.
        /// </summary>
        public class BoostersCollection : Boosters.BoostersCollection, System.Collections.IEnumerable, IEnumerable<KeyValuePair<BoosterType, long>>
        {
            private readonly Player _player;

            /// <summary>
            /// The non-generic enumerator forwards to the typed one below.
            /// </summary>
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            public BoostersCollection(Player player)
                : base(true)
            {
                _player = player;
            }

            /// <summary>
            /// Replaces the whole booster dictionary with one decoded from a byte array; Seriazize
            /// writes the matching array.
            /// </summary>
            public void Deserialize(System.IO.BinaryReader reader)
            {
                Boosters = DictionarySerializer.Deserialize<int, long>(reader.ReadByteArray());
            }

            public override long this[BoosterType key]
            {
                get { return base[key]; }
                set
                {
                    base[key] = value;
                    // An owner passed as null leaves only the count changed, with no player flag
                    // to set.
                    if (_player != null)
                    {
                        _player._changed = true;
                    }
                }
            }

            public void Seriazize(System.IO.BinaryWriter writer)
            {
                writer.WriteByteArray(DictionarySerializer.Serialize(Boosters));
            }

            /// <summary>
            /// Hides the base enumerator so that each int key in Boosters comes out cast to
            /// BoosterType.
            /// </summary>
            public new IEnumerator<KeyValuePair<BoosterType, long>> GetEnumerator()
            {
                foreach (var kv in Boosters)
                {
                    yield return new KeyValuePair<BoosterType, long>((BoosterType) kv.Key, kv.Value);
                }
            }
        }
    }
}
