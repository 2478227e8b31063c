/*
 * Steps through a fixed item list and reshuffles the items in place whenever advancing puts the
 * index at zero, so each pass can use a new order.
 */
using System.Collections.Generic;

namespace Assets.ArgoFramework.Scripts.Core.Collections
{
    public class RandomFixatedCollection<T> : FixatedCollection<T>
    {
        public RandomFixatedCollection(IEnumerable<T> items) : base(items)
        { }
        
        public override T GetNext()
        {
            IncrementCurrent();
            if (currentIndex == 0)
            {
                Items.Shuffle();
            }
            return Current;
        }
    }
}
