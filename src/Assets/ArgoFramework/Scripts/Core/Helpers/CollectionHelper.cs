/*
 * Lays out and fills pools of MonoBehaviour slots. SetSlots gives each non-null data item a slot,
 * reusing existing slots or instantiating new ones from a prefab, then activates it and hides the
 * rest. AdjustElements places the first activeCount slots in a centred row with alternating
 * vertical offsets.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace Assets.ArgoFramework.Scripts.Core.Helpers
{
    public static class CollectionHelper
    {
        public static float AdjustElements<T>(float deltaX, float deltaY, int activeCount, List<T> slots) where T : MonoBehaviour
        {
            // Starts half the row width left of zero so the row is centred. For example, deltaX 10
            // and count 3 start at -15, give slot centres -10, 0 and 10, and return the right
            // edge, 15.
            float leftBorder = -deltaX * activeCount / 2;
            for (int i = 0; i < activeCount; i++)
            {
                leftBorder += deltaX / 2;
                T slot = slots[i];
                // Even indices move down by deltaY and odd indices move up, with z left at zero.
                slot.transform.localPosition = new Vector3(leftBorder, (i%2==0?-1:1) * deltaY);
                leftBorder += deltaX / 2;
            }
            return leftBorder;
        }


        public static int SetSlots<TSlot, TData>(List<TSlot> slots, IEnumerable<TData> dataList, Action<TSlot, TData> updateSlotFunc, GameObject parent, Component prefab) where TSlot : MonoBehaviour
        {
            int count = 0;
            var itemEnumerator = dataList.GetEnumerator();
            int index = 0;
            while (itemEnumerator.MoveNext())
            {
                // Null reference items are skipped without using up a slot, so filled slots stay
                // packed at the front of the list.
                if (!typeof(TData).IsValueType && itemEnumerator.Current == null)
                {
                    continue;
                }
                if (slots.Count <= count)
                {
                    // The pool grows only when there are more items than slots, and each new slot
                    // comes from prefab under parent.
                    slots.Add(PrefabHelper.Instantiate<TSlot>(prefab, parent, true));
                }
                updateSlotFunc(slots[count], itemEnumerator.Current);
                slots[count].gameObject.SetActive(true);
                count++;
                index++;
            }

            // index and count advance together, so this deactivates every slot after the filled
            // ones.
            for (; index < slots.Count; ++index)
                slots[index].gameObject.SetActive(false);
            return count;
        }
    }
}
