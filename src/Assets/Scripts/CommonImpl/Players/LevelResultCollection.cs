/*
 * An ordered list of LevelResult entries, one per level index, that grows on demand. It serializes
 * as a count followed by each entry. Reading through the indexer fills any gap with new empty
 * results, and Deserialize relies on this to rebuild the list. Serialize drops trailing entries
 * equal to LevelResult.Empty.
 */
using System;
using System.IO;
using System.Collections.Generic;

using Assets.Scripts.CommonImpl.Players.Statistics;

namespace Assets.Scripts.CommonImpl.Players
{
    public class LevelResultCollection
    {
        private readonly List<LevelResult> _results = new List<LevelResult>();

        public LevelResultCollection()
        {
        }

        /// <summary>
        /// Reading index 5 from an empty collection adds six new results and returns the last one.
        /// A negative index skips the loop, and the list indexer throws.
        /// </summary>
        public LevelResult this[int index]
        {
            get
            {
                while (index >= this._results.Count)
                {
                    this._results.Add(new LevelResult());
                }

                return this._results[index];
            }
        }

        public int Count
        {
            get
            {
                return this._results.Count;
            }
        }

        public long StarsSum
        {
            get
            {
                long result = 0;
                foreach (LevelResult item in this._results)
                {
                    result += item[LevelStatisticKey.StarsCount];
                }

                return result;
            }
        }

        public long OverallMaxCoins
        {
            get
            {
                // Starts at 0, so an empty collection, or one holding only negative values, gives
                // 0.
                long result = 0;
                foreach (LevelResult item in this._results)
                {
                    if (result < item[LevelStatisticKey.MaxCoins])
                    {
                        result = item[LevelStatisticKey.MaxCoins];
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Scans from the end for the last entry that Object.Equals says is not LevelResult.Empty.
        /// With five entries whose last two equal Empty, it returns 3.
        /// </summary>
        private int notEmptyCount()
        {
            for (int i = this._results.Count - 1; i >= 0; --i)
            {
                if (!Object.Equals(this._results[i], LevelResult.Empty))
                {
                    return i + 1;
                }
            }

            return 0;
        }

        #region Serialization

        public void Serialize(BinaryWriter writer)
        {
            int resCount = this.notEmptyCount();
            writer.Write(resCount);
            for (int i = 0; i < resCount; ++i)
            {
                this[i].Serialize(writer);
            }
        }

        public void Deserialize(BinaryReader reader)
        {
            int count = reader.ReadInt32();
            this._results.Clear();
            this._results.Capacity = count;
            // The list starts empty, so each this[i] appends exactly one new result, which then
            // reads its data from the stream.
            for (int i = 0; i < count; ++i)
            {
                this[i].Deserialize(reader);
            }
        }

        #endregion
    }
}
