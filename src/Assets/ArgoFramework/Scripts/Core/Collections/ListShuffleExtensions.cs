/*
 * In-place random shuffle for List<T>.
 */
using System.Collections.Generic;

namespace Assets.ArgoFramework.Scripts.Core.Collections
{
    public static class ListShuffleExtensions
    {
        /// <summary>
        /// Shuffles the list in place (Fisher-Yates on UnityEngine.Random).
        /// </summary>
        public static void Shuffle<T>(this List<T> list)
        {
            for (var i = list.Count - 1; i > 0; i--)
            {
                // Integer Range excludes its max, so j is in 0..i: with three items, i=2 draws
                // from 0..2, then i=1 from 0..1; empty and one-item lists are untouched.
                var j = UnityEngine.Random.Range(0, i + 1);
                var item = list[i];
                list[i] = list[j];
                list[j] = item;
            }
        }
    }
}
