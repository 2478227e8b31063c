/*
 * Keeps its own copy of a sequence and cycles through it with wrap-around. The index starts at the
 * last item, so the first GetNext returns item 0. Equality compares list contents through
 * ListHelper.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Helpers;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.Collections
{
    public class FixatedCollection<T>
    {
        protected readonly List<T> Items;
        protected int currentIndex;

        public FixatedCollection(IEnumerable<T> items)
        {
            Items = new List<T>(items);
            // For an empty input this is -1, and Current then throws.
            currentIndex = Items.Count - 1;
        }

        public int CurrentIndex
        {
            get
            {
                return currentIndex;
            }
            // Negative values become 0, and values past the end also become 0: with Count 3,
            // setting 5 or -2 both give 0.
            set
            {
                currentIndex = Mathf.Max(value, 0);
                if(currentIndex >= Items.Count)
                {
                    currentIndex = 0;
                }
            }
        }

        public virtual T GetNext()
        {
            IncrementCurrent();
            return Current;
        }

        /// <summary>
        /// Wraps to 0 after the last item, so with Count 3 the index runs 0, 1, 2, 0.
        /// </summary>
        protected void IncrementCurrent()
        {
            currentIndex++;
            if (currentIndex >= Items.Count)
            {
                currentIndex = 0;
            }
        }

        public T Current
        {
            get
            {
                return Items[currentIndex];
            }
        }

        public int Count
        {
            get
            {
                return Items.Count;
            }
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as FixatedCollection<T>);
        }

        protected bool Equals(FixatedCollection<T> collection)
        {
            return (collection != null) && ListHelper.Equals<T>(Items, collection.Items);
        }

        public override int GetHashCode()
        {
            return Items.GetHashCode();
        }

        /// <summary>
        /// Returns the internal list itself, so edits through it change this collection.
        /// </summary>
        public IList<T> OriginCollection
        {
            get
            {
                return Items;
            }
        }
    }
}
