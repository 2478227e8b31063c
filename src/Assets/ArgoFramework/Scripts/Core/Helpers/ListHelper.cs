/*
 * Static list utilities. One pair packs FixedSizeObject records into one flat byte array and
 * unpacks them again; unpacking steps through the array by each record's Sizeof alone, so
 * Serialize output and Sizeof must agree. Other methods compare lists by position, as multisets,
 * or in order while ignoring a filler value. The rest build, merge, deduplicate or stringify
 * lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.ArgoFramework.Scripts.Core.Configuration.BinarySerialization;

namespace Assets.ArgoFramework.Scripts.Core.Helpers
{
    public static class ListHelper
    {
        /// <summary>
        /// Concatenates each object's Serialize bytes in enumeration order with no counts or
        /// separators, so only a reader that knows the fixed record size can split the result.
        /// </summary>
        public static byte[] FixedSizeObjectsToByteArray<TFixedSizeObject>(IEnumerable<TFixedSizeObject> list) where TFixedSizeObject : FixedSizeObject, new()
        {
            List<byte> resultList = new List<byte>();
            foreach (TFixedSizeObject fixedSizeObj in list)
            {
                resultList.AddRange(fixedSizeObj.Serialize());
            }

            return resultList.ToArray();
        }

        public static List<TFixedSizeObject> ByteArrayToTFixedSizeObjectList<TFixedSizeObject>(byte[] bArray) where TFixedSizeObject : FixedSizeObject, new()
        {
            List<TFixedSizeObject> resultList = new List<TFixedSizeObject>();

            // Each pass creates a fresh instance, reads Sizeof bytes starting at i, then advances
            // i by that Sizeof. With Sizeof 8, a 24-byte array gives three objects read at offsets
            // 0, 8 and 16; an empty array gives an empty list.
            for(int i = 0; i < bArray.Length;)
            {
                TFixedSizeObject fixedSizeObject = new TFixedSizeObject();
                fixedSizeObject.Deserialize(bArray, i, fixedSizeObject.Sizeof);
                i += fixedSizeObject.Sizeof;
                resultList.Add(fixedSizeObject);
            }

            return resultList;
        }
#region Compare
        public static bool Equals<T>(IList<T> list1, IList<T> list2)
        {
            return Equals<T>(list1, list2, EqualityComparer<T>.Default);
        }

        public static bool Equals<T>(IList<T> list1, IList<T> list2, EqualityComparer<T> comparer)
        {
            return Equals<T>(list1, list2, comparer.Equals);
        }

        public static bool Equals<T>(IList<T> list1, IList<T> list2, Func<T, T, bool> comparerFunc)
        {
            // Lists of different length differ at once; otherwise the first index whose items fail
            // comparerFunc ends the check, and two empty lists are equal.
            if (list1.Count != list2.Count)
            {
                return false;
            }

            for (int i = 0; i < list1.Count; i++)
            {
                if (comparerFunc(list1[i], list2[i]) == false)
                {
                    return false;
                }
            }

            return true;
        }

        public static bool EqualsWithoutPosition<T>(IList<T> list1, IList<T> list2)
        {
            return EqualsWithoutPosition<T>(list1, list2, EqualityComparer<T>.Default);
        }

        public static bool EqualsWithoutPosition<T>(IList<T> list1, IList<T> list2, EqualityComparer<T> comparer)
        {
            if (list1.Count != list2.Count)
            {
                return false;
            }

            // Indices of list2 already paired, so each list2 item matches at most one list1 item
            // and duplicate counts must agree: [1,1,2] against [1,2,2] fails because the second 1
            // finds no unused partner.
            List<int> processesIdx = new List<int>();
            foreach (T item in list1)
            {
                int i;
                for (i = 0; i < list2.Count; i++)
                {
                    if (processesIdx.Contains(i) == false && comparer.Equals(item, list2[i]))
                    {
                        processesIdx.Add(i);
                        break;
                    }
                }
                // The inner loop ran out without a break, so this item has no unpaired equal left
                // in list2.
                if (i == list2.Count)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Compares the lists in order as if every element equal to skipValue were removed from
        /// both. With skipValue 0, [1,0,2] and [0,1,2,0] are equal, while [1,2] and [2,1] are not.
        /// </summary>
        public static bool EqualsOrdering<T>(IList<T> list1, IList<T> list2, T skipValue, EqualityComparer<T> comparer)
        {
            int idx1 = 0;
            int idx2 = 0;
            while (true)
            {
                // skip values in list1
                while (idx1 < list1.Count && comparer.Equals(list1[idx1], skipValue))
                {
                    idx1++;
                }

                // skip values in list2
                while (idx2 < list2.Count && comparer.Equals(list2[idx2], skipValue))
                {
                    idx2++;
                }

                // Stops once either list is exhausted; the trailing loops then require the other
                // list to hold nothing but skip values, so an extra real item makes the result
                // false.
                if (idx1 >= list1.Count || idx2 >= list2.Count)
                {
                    break;
                }
                else
                {
                    // compare current values
                    if (!comparer.Equals(list1[idx1], list2[idx2]))
                    {
                        return false;
                    }

                    idx1++;
                    idx2++;
                }
            }

            while (idx1 < list1.Count && comparer.Equals(list1[idx1], skipValue))
            {
                idx1++;
            }

            while (idx2 < list2.Count && comparer.Equals(list2[idx2], skipValue))
            {
                idx2++;
            }

            return idx1 == list1.Count && idx2 == list2.Count;
        }

#endregion

        /// <summary>
        /// Returns from, then every defined value whose integer is above from and at most to, in
        /// ascending order. from is added without a definition check, and when to is below from
        /// only from comes back. Throws ArgumentException if T is not an enum.
        /// </summary>
        public static List<T> SelectFromEnum<T>(T from, T to) where T : struct
        {
            if (typeof(T).IsEnum == false)
            {
                throw new ArgumentException("T is not Enum");
            }

            List<T> list = new List<T>();
            list.Add(from);
            for (int i = Convert.ToInt32(from) + 1; i <= Convert.ToInt32(to); i++)
            {
                T item = (T)Enum.ToObject(typeof(T), i);

                if (Enum.IsDefined(typeof(T), item))
                {
                    list.Add(item);
                }
            }

            return list;
        }

        public static void AddUnique<T>(ICollection<T> list, T item)
        {
            if (!list.Contains(item))
            {
                list.Add(item);
            }
        }

        /// <summary>
        /// Repeats inside items are also added once, since each AddUnique call sees the copies
        /// added before it.
        /// </summary>
        public static void AddRangeUnique<T>(ICollection<T> list, IEnumerable<T> items)
        {
            foreach (T val in items)
            {
                AddUnique(list, val);
            }
        }

        public static List<T> Create<T>(params T[] objs)
        {
            return new List<T>(objs);
        }

        public static List<T> Create<T>(params List<T>[] lists)
        {
            List<T> list = new List<T>();
            foreach (List<T> item in lists)
            {
                list.AddRange(item);
            }

            return list;
        }

        /// <summary>
        /// Calls ToString on every element, so a null element throws before the join.
        /// </summary>
        public static string ToString<T>(string separator, IList<T> list)
        {
            string[] stringList = new string[list.Count];
            for (int i = 0; i < list.Count; i++)
            {
                stringList[i] = list[i].ToString();
            }

            return string.Join(separator, stringList);
        }

        /// <summary>
        /// An ICollection answers from Count. Any other sequence is only asked for a first element,
        /// so lazy sequences are not walked in full.
        /// </summary>
        public static bool IsEmpty(this System.Collections.IEnumerable enumerable)
        {
            var collection = enumerable as System.Collections.ICollection;
            if (collection != null)
            {
                return collection.Count == 0;
            }

            // If we don't have a collection, enumerate.
            return !enumerable.GetEnumerator().MoveNext();
        }

        public static List<string> ToStringsList(this List<object> list)
        {
            List<string> strList = new List<string>(list.Count);
            // Walks from the last index down, so the strings come out reversed: [a, b, c] gives
            // [c, b, a].
            for(int i = list.Count - 1; i >= 0; --i)
            {
                strList.Add(list[i].ToString());
            }
            return strList;
        }
    }
}
