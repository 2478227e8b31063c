/*
 * Wraps a UnityObjectPool in a MonoBehaviour built from an inspector prefab and container. The
 * pool's size comes from GetInitialPoolSize, and the pool's hooks are forwarded to virtual methods
 * that subclasses override. The same file holds DictionaryController, which lazily builds a
 * key-to-item dictionary from an inspector list.
 */
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.Collections
{
    //Common container of  one type slot objects 
    public abstract class ArgoPoolController<T> : MonoBehaviour, global::ArgoFramework.ILogContext
        where T : MonoBehaviour
    {
        public T SlotPrefab;
        public GameObject SlotsContainer;

        public bool ChangeItemsLayer = true;
        public bool InitOnAwake = true;

        protected UnityObjectPool<T> slotsPool;
        /// <summary>
        /// Set only through the constructor, so each subclass decides it by passing a value to
        /// base().
        /// </summary>
        private readonly bool withoutChangeActive;

        protected ArgoPoolController(bool withoutChangeActive = false)
        {
            this.withoutChangeActive = withoutChangeActive;
        }

        /// <summary>
        /// Skips initialisation when InitOnAwake is off or no prefab is assigned; Init must then be
        /// called before TakeSlot or ReleaseSlot, because slotsPool is null until then.
        /// </summary>
        protected virtual void Awake()
        {
            if (InitOnAwake && SlotPrefab != null)
            {
                Init();
            }
        }

        /// <summary>
        /// Calling it again does nothing once the pool exists.
        /// </summary>
        public void Init()
        {
            if (slotsPool == null)
            {
                int slotSize = GetInitialPoolSize();
                slotsPool = new UnityObjectPool<T>(SlotPrefab, SlotsContainer, slotSize)
                {
                    WithoutChangeActive = withoutChangeActive,
                    ChangeItemsLayer = ChangeItemsLayer
                };

                // The hooks are subscribed before GenerateSlots, so onSlotCreate also runs for the
                // initial batch.
                slotsPool.OnSlotCreate += onSlotCreate;
                slotsPool.OnAfterTake += onAfterTake;
                slotsPool.OnBeforeRelease += onBeforeRelease;
                slotsPool.OnAfterRelease += onAfterRelease;

                slotsPool.GenerateSlots(slotSize);
            }
        }

        public T TakeSlot()
        {
            return slotsPool.TakeSlot();
        }

        public void ReleaseSlot(T slot)
        {
            slotsPool.ReleaseSlot(slot);
        }

        protected virtual void onSlotCreate(T slot)
        {
        }

        protected virtual void onAfterTake(T slot)
        {
        }

        protected virtual void onBeforeRelease(T slot)
        {
        }

        protected virtual void onAfterRelease(T slot)
        {
        }

        public abstract int GetInitialPoolSize();
    }
}

//Common container for obstacles types (one object of each type store in  one dictionary )
public class DictionaryController<U, T> : UnityEngine.MonoBehaviour
    where T : UnityEngine.MonoBehaviour, ICollectionKeyProvider<U>
{
    public System.Collections.Generic.List<T> InitItemsList;
    private System.Collections.Generic.Dictionary<U, T> items;
    /// <summary>
    /// Built on first read from InitItemsList; later edits to that list are not reflected.
    /// </summary>
    public System.Collections.Generic.Dictionary<U, T> Items
    {
        get
        {
            if (items == null)
            {
                items = generateItemsDictionary();
            }
            return items;
        }
    }

    private System.Collections.Generic.Dictionary<U, T> generateItemsDictionary()
    {
        var d = new System.Collections.Generic.Dictionary<U, T>();
        // Null entries and duplicate keys are logged and skipped, so the first item wins: for keys
        // A, B, A the dictionary holds the first A and B.
        foreach (T item in InitItemsList)
        {
            if (null == item)
            {
                ArgoFramework.DebugController.LogError<ArgoFramework.ILogContext>("Error! DictionaryController<"+ typeof (U) +"," + typeof (T) + ">.generateObstaclesDictionary() - nullable init value", gameObject);
            }
            else if (d.ContainsKey(item.CollectionKey))
            {
                ArgoFramework.DebugController.LogError<ArgoFramework.ILogContext>("Error! DictionaryController<" + typeof(U) + "," + typeof(T) + ">.generateObstaclesDictionary() - dublicase key '" + item.CollectionKey + "'", gameObject);
            }
            else 
            {
                d.Add(item.CollectionKey, item);
            }
        }
        return d;
    }

}
