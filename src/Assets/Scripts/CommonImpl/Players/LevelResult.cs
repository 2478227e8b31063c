/*
 * Keeps the statistics of one level: stars, best coins, games played and an achieved flag, all in
 * the Statistic base keyed by LevelStatisticKey. Append merges another result into this one. While
 * Append runs with gameUpdating set, a call to OnValueChanged for StarsCount sends a stars-record
 * analytics event for the current level.
 */
using System;
using System.Collections.Generic;

using Assets.Scripts.CommonImpl.Analytics.AnalyticsModules;
using Assets.Scripts.CommonImpl.Players.Statistics;
using Assets.Scripts.CommonImpl.SocialPlatforms;
using Assets.ArgoFramework.Scripts.Core.Singletons;

namespace Assets.Scripts.CommonImpl.Players
{
    public class LevelResult : Statistic<LevelStatisticKey>
    {
        public static readonly LevelResult Empty = new LevelResult();
        private bool _gameUpdating = false;

        public LevelResult() : base((Dictionary<int, long>)null)
        {
        }

        /// <summary>
        /// Stars and coins go through SetMaxValue and the game count is added to, so by default a
        /// new result starts as one game.
        /// </summary>
        public LevelResult(int starsCount, long maxCoins, int gamesCount = 1) : this()
        {
            this.SetMaxValue(LevelStatisticKey.StarsCount, starsCount);
            this.SetMaxValue(LevelStatisticKey.MaxCoins, maxCoins);
            this.IncrementValue(LevelStatisticKey.GamesCount, gamesCount);
        }

        public LevelResult(LevelResult template) : base(template)
        {
        }

        /// <summary>
        /// When SetMaxValue reports no change, this returns false and leaves the social flag alone.
        /// Otherwise it can also ask CreepSocialManager to update social data.
        /// </summary>
        public bool TryUpdateMaxCoins(long count, bool withUpdateSocial)
        {
            if (!this.SetMaxValue(LevelStatisticKey.MaxCoins, count))
            {
                return false;
            }

            if (withUpdateSocial)
            {
                Singleton<CreepSocialManager>.Instance.NeedUpdateSocial = true;
            }

            return true;
        }

        public void Append(LevelResult other, bool gameUpdating = false)
        {
            // The flag is set only for these three updates, so OnValueChanged reacts to them and
            // not to other changes.
            this._gameUpdating = gameUpdating;
            this.TryUpdateMaxCoins(other[LevelStatisticKey.MaxCoins], gameUpdating);
            this.IncrementValue(LevelStatisticKey.GamesCount, other[LevelStatisticKey.GamesCount]);
            this.SetMaxValue(LevelStatisticKey.StarsCount, other[LevelStatisticKey.StarsCount]);
            this._gameUpdating = false;
        }

        public bool IsAchieved
        {
            get
            {
                // Stored as a long: any nonzero value reads as true, and the setter writes 1 or 0.
                return Convert.ToBoolean(this[LevelStatisticKey.IsAchieved]);
            }

            set
            {
                this[LevelStatisticKey.IsAchieved] = Convert.ToInt64(value);
            }
        }

        protected override void OnValueChanged(LevelStatisticKey key, long value)
        {
            base.OnValueChanged(key, value);
            if (this._gameUpdating && key == LevelStatisticKey.StarsCount)
            {
                GameComplexityAnalitycsModule.Instance.ProcessEvent(GameComplexityAnalitycsGameEvents.OnStarsRecord, SharedPlayer.CurrentLevel);
            }
        }
    }
}
