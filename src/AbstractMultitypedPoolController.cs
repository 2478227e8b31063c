/*
 * Keeps one UnityObjectPool per key, built from the prefab map and size map that subclasses
 * supply, and hands slots out and back by key. Init builds the pools once and runs again on every
 * take or release, so pools exist even when InitOnAwake is off. ReInit brings the pools in line
 * with a changed prefab map. Clear drops everything so that a later Init rebuilds it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.Collections;
using UnityEngine;

public abstract class AbstractMultitypedPoolController<TSlot, TKey> : MonoBehaviour, ILogContext where TSlot : MonoBehaviour
{
    public GameObject SlotsContainer;
    public bool ChangeItemsLayer = true;
    public bool InitOnAwake = true;

    protected Dictionary<TKey, UnityObjectPool<TSlot>> slotsPools;
    protected Dictionary<TKey, TSlot> prefabs;

    private readonly bool withoutChangeActive;

    protected AbstractMultitypedPoolController(bool withoutChangeActive = false)
    {
        this.withoutChangeActive = withoutChangeActive;
    }

    protected virtual void Awake()
    {
        if (InitOnAwake)
        {
            Init();
        }
    }

    public void Init()
    {
        if (null != slotsPools)
        {
            return;
        }
        prefabs = getPullPrefabs();

        // On a null or empty prefab map, slotsPools stays null, so the next TakeSlot or
        // ReleaseSlot tries Init again.
        if (null == prefabs || prefabs.Count == 0)
        {
            DebugController.LogError<AbstractMultitypedPoolController<TSlot, TKey>>("Init() - nullable implimentation: abstract method AbstractMultitypedPoolController.getPullPrefabs()");
            return;
        }

        foreach (var key in prefabs.Keys)
        {
            if (null == prefabs[key])
            {
                DebugController.LogError<AbstractMultitypedPoolController<TSlot, TKey>>("Init() - invalid implimentation : abstract method getPullPrefabs() - NULL value with key = " + key);
            }
        }

        // The two key sets are compared both ways and every mismatch is logged. Pools are then
        // built from the size map's keys, so a prefab with no size gets no pool.
        var sizes = getPullSizes();
        foreach(var key in sizes.Keys)
        {
            if (!prefabs.Keys.Contains(key))
            {
                DebugController.LogError<AbstractMultitypedPoolController<TSlot, TKey>>("Init() - getPullPrefabs() implimentation don't have " + typeof(TKey) + " = " + key);
            }
        }
        foreach(var key in prefabs.Keys)
        {
            if (!sizes.Keys.Contains(key))
            {
                DebugController.LogError<AbstractMultitypedPoolController<TSlot, TKey>>("Init() - getPullSizes() implimentation don't have " + typeof(TKey) + " = " + key);
            }
        }

        slotsPools = new Dictionary<TKey, UnityObjectPool<TSlot>>();
        foreach (var key in sizes.Keys)
        {
            slotsPools.Add(key, createPool(key, sizes[key]));
        }

        if (slotsPools.Count == 0)
        {
            DebugController.LogWarning<AbstractMultitypedPoolController<TSlot, TKey>>("Init() - pull is empty!");
        }
    }

    public void ReInit()
    {
        // Keys missing from the new map lose both their prefab and their pool. Keys still present
        // keep their old prefab and pool. Needs a prior successful Init, because prefabs and
        // slotsPools are used without null checks.
        var newPrefabs = getPullPrefabs();

        // The keys are copied to a list because the loop removes entries from prefabs.
        var prefabsKeys = prefabs.Keys.ToList();
        foreach (var key in prefabsKeys)
        {
            if (!newPrefabs.ContainsKey(key))
            {
                prefabs.Remove(key);
                slotsPools[key].Clear();
                slotsPools.Remove(key);
            }
        }

        var sizes = getPullSizes();
        foreach(var key in newPrefabs.Keys)
        {
            // A new key with no entry in the size map gets a pool of size 1 here, while Init
            // builds no pool for such a key.
            var size = !sizes.ContainsKey(key) ? 1 : sizes[key];
            if (!prefabs.ContainsKey(key))
            {
                // The prefab is added first because createPool reads it from prefabs.
                prefabs.Add(key, newPrefabs[key]);
                slotsPools.Add(key, createPool(key, size));
            }
        }
    }

    public TSlot TakeSlot(TKey u)
    {
        Init();
        // An unknown key, or pools that were never built, logs an error and returns null instead
        // of throwing.
        if (null == slotsPools || !slotsPools.ContainsKey(u))
        {
            DebugController.LogError<ILogContext>(string.Format("Error! AbstractMultitypedPoolController.TakeSlot<{0}, {1}>({2}) - unknown key", typeof(TKey), typeof(TSlot), u));
            return null;
        }

        return slotsPools[u].TakeSlot();
    }

    public void ReleaseSlot(TKey u, TSlot slot)
    {
        Init();
        // Unlike TakeSlot, the key is not checked here, so an unknown key makes the dictionary
        // indexer throw.
        slotsPools[u].ReleaseSlot(slot);
    }

    public void Clear()
    {
        if (null == slotsPools)
        {
            return;
        }
        onBeforePullClear();
        foreach (var pool in slotsPools.Values)
        {
            pool.Clear();
        }
        slotsPools.Clear();
        // Setting both maps to null lets the next Init build everything again.
        slotsPools = null;

        prefabs.Clear();
        prefabs = null;
    }

    protected abstract Dictionary<TKey, TSlot> getPullPrefabs();

    protected abstract Dictionary<TKey, int> getPullSizes();

    protected virtual void onAwake()
    {
    }

    protected virtual void onBeforePullClear()
    {

    }

    protected virtual void onSlotCreate(TKey u, TSlot slot)
    {
    }

    protected virtual void onAfterTake(TKey u, TSlot slot)
    {
    }

    protected virtual void onBeforeRelease(TKey u, TSlot slot)
    {
    }

    protected virtual void onAfterRelease(TKey u, TSlot slot)
    {
        slot.transform.parent = SlotsContainer.transform;
    }

    protected virtual void onBeforeDelete(TKey u, TSlot slot)
    {
    }

    private UnityObjectPool<TSlot> createPool(TKey key, int size)
    {
        var pool = new UnityObjectPool<TSlot>(prefabs[key], SlotsContainer, size)
        {
            WithoutChangeActive = withoutChangeActive,
            ChangeItemsLayer = ChangeItemsLayer
        
        };
        // Each lambda captures this pool's key, so a single set of hooks can tell the pools apart.
        pool.OnSlotCreate += (slot) => onSlotCreate(key, slot);
        pool.OnAfterTake += (slot) => onAfterTake(key, slot);
        pool.OnBeforeRelease += (slot) => onBeforeRelease(key, slot);
        pool.OnAfterRelease += (slot) => onAfterRelease(key, slot);
        pool.OnBeforeDestroy += (slot) => onBeforeDelete(key, slot);
        pool.GenerateSlots(size);

        return pool;
    }
}
