/*
 * Tracks blocked angle indices both as one set and split into RangesCount buckets, updating both
 * on every Add and Remove.
 */
using System.Collections.Generic;
using Assets.Scripts.Base.Angles;

namespace Assets.Scripts.Scenes.MainScene.Creeps {
    public struct DefencesGroupInfo {
        readonly public int RangesCount;
        readonly public List<HashSet<int>> NotAwailableAnglesByRange;
        readonly public HashSet<int> NotAwailableAngles;

        public  DefencesGroupInfo(int rangesCount, IList<int> notAwailableIndecies = null) {

            RangesCount = rangesCount;

            NotAwailableAnglesByRange = new List<HashSet<int>>(rangesCount);
            NotAwailableAngles = new HashSet<int>();

            for (int i = 0; i < rangesCount; i++) {
                NotAwailableAnglesByRange.Add(new HashSet<int>());
            }

            if (notAwailableIndecies != null) {
                for (int i = 0; i < notAwailableIndecies.Count; i++) {
                    Add(notAwailableIndecies[i]);
                }
            }
        }

        /// <summary>
        /// Duplicates are ignored, so an index already present is never added to a bucket twice.
        /// </summary>
        public void Add(int index) {

            if (NotAwailableAngles.Contains(index)) {
                return;
            }

            NotAwailableAngles.Add(index);
            NotAwailableAnglesByRange[GetRangeByIndex(index)].Add(index);
        }

        public int GetRangeByIndex(int index) {
            // Integer division splits the result of AnglesHelper.RealAngelIndex into RangesCount
            // equal-width bands of the angle count. With 4 ranges, results below a quarter of
            // ANGLES_COUNT go to range 0.
            return AnglesHelper.RealAngelIndex(index) * (RangesCount) / AnglesHelper.ANGLES_COUNT;
        }


        /// <summary>
        /// Removing an absent index leaves both sets unchanged.
        /// </summary>
        public void Remove(int index) {
            NotAwailableAngles.Remove(index);
            NotAwailableAnglesByRange[GetRangeByIndex(index)].Remove(index);
        }
    }
}
