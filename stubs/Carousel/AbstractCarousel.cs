// Stand-in for the NGUI Carousel add-on's AbstractCarousel: the child items of a carousel, in order along it.
using System.Collections.Generic;
using UnityEngine;

namespace Carousel
{
    public abstract class AbstractCarousel : MonoBehaviour
    {
        protected readonly List<Transform> items = new List<Transform>();
        private bool triggerBounds;

        // Takes the child transforms as items; with useTriggerBounds an item's place is the centre of its trigger collider.
        public virtual void Init(bool useTriggerBounds)
        {
            triggerBounds = useTriggerBounds;
            items.Clear();
            foreach (Transform child in transform) items.Add(child);
        }

        // Orders the items left to right, then top to bottom.
        public virtual void Sort()
        {
            items.Sort((a, b) => a.localPosition.x != b.localPosition.x ? a.localPosition.x.CompareTo(b.localPosition.x) : b.localPosition.y.CompareTo(a.localPosition.y));
        }

        // The index of the item nearest to a point in the carousel's parent space.
        public int GetClosestToCenterIndex(Vector3 center)
        {
            int best = -1;
            float bestDistance = float.MaxValue;
            for (int i = 0; i < items.Count; i++)
            {
                float d = (Place(items[i]) - center).sqrMagnitude;
                if (d < bestDistance)
                {
                    bestDistance = d;
                    best = i;
                }
            }
            return best;
        }

        protected Vector3 Place(Transform item)
        {
            var c = triggerBounds ? item.GetComponent<Collider>() : null;
            var world = c != null && c.isTrigger ? c.bounds.center : item.position;
            return transform.parent != null ? transform.parent.InverseTransformPoint(world) : world;
        }
    }
}
