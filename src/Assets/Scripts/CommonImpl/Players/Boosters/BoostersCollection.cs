/*
 * Holds per-player booster counts keyed by booster type and merges in other collections or booster
 * packs.
 */
using System;

using System.Collections.Generic;

using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.Scripts.Scenes.MainScene.Boosters.Packs;

namespace Assets.Scripts.CommonImpl.Players.Boosters
{
    public interface IBoostersCollection
    {
        long this[BoosterType key] { get; set; }
    }

    public class BoostersCollection : IBoostersCollection
    {
        /// <summary>
        /// Keys are the integer values of BoosterType, so the indexer casts in both directions.
        /// </summary>
        protected Dictionary<int, long> Boosters = new Dictionary<int, long>();

        /// <summary>
        /// By default the collection is seeded from BoosterPackSettings.Instance.StartBoosterPack.
        /// Pass false to start empty, for example before merging in loaded data.
        /// </summary>
        public BoostersCollection(bool appendStart = true)
        {
            if (appendStart)
            {
                this.Append(BoosterPackSettings.Instance.StartBoosterPack);
            }
        }

        public virtual long this[BoosterType key]
        {
            get
            {
                // A type that has never been set reads as 0 instead of throwing.
                return !this.Boosters.ContainsKey((int)key) ? 0 : this.Boosters[(int)key];
            } 
            set
            {
                this.Boosters[(int)key] = value;
            }
        }

        public void Append(BoostersCollection other)
        {
            foreach (var type in other.Boosters.Keys)
            {
                // Merges by taking the larger count per type rather than the sum. For example, 3
                // here and 5 in other gives 5.
                this.Boosters[type] = Math.Max(this[(BoosterType)type], other.Boosters[type]);
            }
        }

        public void Append(BoosterPackInfo pack)
        {
            foreach (var boosterType in pack.BoosterTypes)
            {
                // Each type in the pack gains the pack's Count. A pack of types A and B with Count
                // 2 adds 2 to each.
                this[boosterType] += pack.Count;
            }
        }
    }
}
