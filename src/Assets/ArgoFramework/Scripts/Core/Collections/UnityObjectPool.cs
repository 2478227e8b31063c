/*
 * Pools Unity components cloned from one prefab under a container object. Unless
 * WithoutChangeActive is set, slots stay inactive while pooled and are activated when taken. Each
 * clone's name gets a per-pool counter suffix, and a destroyed slot also has its GameObject
 * destroyed.
 */
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.Helpers;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.Collections
{
    public class UnityObjectPool<T> : AbstractPool<T> where T : MonoBehaviour
    {
        public bool ChangeItemsLayer;
        public bool WithoutChangeActive;

        private readonly T slotPrefab;
        private readonly GameObject container;

        private long nextId;

        public UnityObjectPool(T slotPrefab, GameObject container, int additinalSize = 1) : base(additinalSize)
        {
            this.slotPrefab = slotPrefab;
            this.container = container;
        }

        protected override void onAfterTake(T slot)
        {
            // Activation comes before the base call and deactivation after it, so base logic sees
            // the slot active on both take and release.
            if (!WithoutChangeActive)
            {
                slot.gameObject.SetActive(true);
            }
            base.onAfterTake(slot);
        }

        protected override void onBeforeRelease(T slot)
        {
            base.onBeforeRelease(slot);
            if (!WithoutChangeActive)
            {
                slot.gameObject.SetActive(false);
            }
        }

        protected override T createSlot()
        {
            T result = slotPrefab.Instantiate<T>(container, ChangeItemsLayer);
            if (null == result)
            {
                DebugController.LogError<UnityObjectPool<T>>("Could not create slot");
                return null;
            }
            if (!WithoutChangeActive)
            {
                result.gameObject.SetActive(false);
            }
            // With nextId at 3, a clone named X becomes X_3. The counter advances only when a
            // clone was created.
            result.name = string.Format("{0}_{1}", result.name, nextId);
            nextId++;
            return result;
        }

        protected override void destroySlot(T slot)
        {
            base.destroySlot(slot);
            Object.Destroy(slot.gameObject);
        }
    }
}
