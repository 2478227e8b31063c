/*
 * A pool controller that also records, in take order, the slots currently taken, by hooking the
 * take and release callbacks before passing them on to the base.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.Collections
{
    public abstract class WatchingArgoPoolController<T> : ArgoPoolController<T> where T : MonoBehaviour
    {
    	protected List<T> takenSlots = new List<T>();

        protected WatchingArgoPoolController(bool withoutChangeActive = false) : base(withoutChangeActive)
        {
        }
        
        protected override void onAfterTake(T slot)
        {
    		takenSlots.Add(slot);
            base.onAfterTake(slot);
        }

        protected override void onAfterRelease(T slot)
        {
    		takenSlots.Remove(slot);
            base.onAfterRelease(slot);
        }

        /// <summary>
        /// Returns a copy, so callers may release slots while looping over it; invert gives the
        /// most recently taken first.
        /// </summary>
        protected List<T> getTakenSlots(bool invert = false)
        {
            if (invert)
            {
                var result = new List<T>(takenSlots);
                result.Reverse();
                return result;
            }

            return new List<T>(takenSlots);
        }
    }
}
