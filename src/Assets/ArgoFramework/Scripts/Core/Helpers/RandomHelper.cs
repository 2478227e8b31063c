/*
 * Random selection helpers built on UnityEngine.Random: shuffling, distinct draws, ranges with
 * exclusions, and weighted picks. Every weighted pick goes through GetRandomChanceIndex, which
 * lays the chances out as consecutive intervals. The element and key helpers only gather chances
 * in a fixed order and map the chosen index back. Failures are logged through DebugController and
 * returned as -1, default(T) or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ArgoFramework;

namespace Assets.ArgoFramework.Scripts.Core.Helpers
{
    public static class RandomHelper
    {
        /// <summary>
        /// Draws without replacement from a copy, so the input is unchanged and each input position
        /// appears once in the result.
        /// </summary>
        public static List<T> ShuffleList<T>(List<T> list)
        {
            List<T> copy = new List<T>(list);
            List<T> shuffled = new List<T>(list.Count);
            for(int i = 0; i < list.Count; ++i)
            {
                int currIdx = UnityEngine.Random.Range(0, copy.Count);
                shuffled.Add(copy[currIdx]);
                copy.RemoveAt(currIdx);
            }

            return shuffled;
        }

        /// <summary>
        /// Picks count distinct values from min inclusive to max exclusive. The pool shrinks by one
        /// per pick, so count must not exceed max - min.
        /// </summary>
        public static List<int> GetRandomUniqueSequence(int min, int max, int count)
        {
            List<int> list = new List<int>();
            for(int i = min; i < max; ++i)
            {
                list.Add(i);
            }

            List<int> resultList = new List<int>();
            for(int i = 0; i < count; ++i)
            {
                int rndIdx = UnityEngine.Random.Range(0, list.Count);
                resultList.Add(list[rndIdx]);
                list.RemoveAt(rndIdx);
            }

            return resultList;
        }

        /// <summary>
        /// Removes every excluded value from the pool, then picks uniformly from what remains: min
        /// 0, max 5, excluding [1, 3] leaves {0, 2, 4}.
        /// </summary>
        public static int GetRandomRangeExcept(int min, int max, params List<int>[] exceptValuesCollections)
        {
            List<int> availableValues = new List<int>();
            for(int currVal = min; currVal < max; ++currVal)
            {
                availableValues.Add(currVal);
            }
            
            foreach(List<int> exceptValues in exceptValuesCollections)
            {
                foreach(int exceptValue in exceptValues)
                {
                    if(availableValues.Contains(exceptValue))
                    {
                        availableValues.Remove(exceptValue);
                    }
                }
            }

            if(availableValues.Count < 1)
            {
                DebugController.LogError("Error! RandomHelper.GetRandomRangeExcept() - no available random values.");
                return -1;
            }

            int rndIdx = UnityEngine.Random.Range(0, availableValues.Count);
            return availableValues[rndIdx];
        }

        /// <summary>
        /// Weights come from each item's Chance; default(T) is returned when no index is chosen.
        /// </summary>
        public static T GetRandomElement<T>(IList<T> list) where T : IChanceProvider
        {
            List<float> chancesList = new List<float>();
            foreach(T item in list)
            {
                chancesList.Add(item.Chance);
            }

            int randomIdx = GetRandomChanceIndex(chancesList);

            if(randomIdx > -1)
            {
                return list[randomIdx];
            }
            else
            {
                return default(T);
            }
        }

        public static int GetRandomChanceIndex(IList<float> chances)
        {
            if(chances == null || chances.Count < 1)
            {
                DebugController.LogError("Error! RandomHelper.GetRandomIndex() - empty argument");
                return -1;
            }

            // chanceRanges holds each item's start offset. Chances [1, 3, 1] give starts [0, 1, 4]
            // and a total of 5, so a roll of 2.5 falls in [1, 4) and yields index 1. A zero chance
            // gives an empty interval and is never picked.
            float totalChance = 0;
            List<float> chanceRanges = new List<float>();
            foreach(float chance in chances)
            {
                chanceRanges.Add(totalChance);
                totalChance += chance;
            }

            float rand = UnityEngine.Random.Range(0, totalChance);

            for(int i = 0; i < chanceRanges.Count; ++i)
            {
                if(chanceRanges[i] <= rand)
                {
                    // The last interval ends at the total, since no later start exists.
                    float maxValue = (i != chanceRanges.Count - 1) ? chanceRanges[i + 1] : totalChance;
                    if(rand < maxValue)
                    {
                        return i;
                    }
                }
            }

            return -1;
        }
    }

    public class RandomStructHelper<T> where T : struct
    {
        /// <summary>
        /// Chances are read in the key list's order, and the chosen index maps back into that same
        /// list. An empty dictionary reaches GetRandomChanceIndex, which logs and leads to null.
        /// </summary>
        public static T? GetRandomKey(Dictionary<T, float> chancesDictionary)
        {
            if(chancesDictionary == null)
            {
                DebugController.LogError("Error! RandomHelper.GetRandomChanceIndex() - empty argument");
                return null;
            }
            List<T> keys = chancesDictionary.Keys.ToList<T>();
            List<float> chances = new List<float>();
            foreach (T key in keys)
            {
                chances.Add(chancesDictionary[key]);
            }

            var resultIndex = RandomHelper.GetRandomChanceIndex(chances);
            return resultIndex != -1 ? (T?)keys[resultIndex] : null;
        }

        /// <summary>
        /// Limits the pick to the given keys, weighted by their dictionary values. Every key must
        /// be in the dictionary or the indexer throws; the count check compares sizes only, not
        /// membership.
        /// </summary>
        public static T? GetRandomKey(Dictionary<T, float> chancesDictionary, List<T> keys)
        {
            if (chancesDictionary == null || keys == null || chancesDictionary.Count < 1 || keys.Count < 1)
            {
                DebugController.LogError("Error! RandomHelper.GetRandomChanceIndex() - empty argument");
                return null;
            }

            if(chancesDictionary.Count < keys.Count)
            {
                DebugController.LogError("Error! RandomHelper.GetRandomChanceIndex() - chancesDictionary.Count < keys.Count");
                return null;
            }

            List<float> chances = new List<float>();
            foreach (T key in keys)
            {
                chances.Add(chancesDictionary[key]);
            }

            var resultIndex = RandomHelper.GetRandomChanceIndex(chances);
            return resultIndex != -1 ? (T?)keys[resultIndex] : null;
        }      
    }
}
