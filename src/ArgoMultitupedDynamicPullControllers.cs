/*
 * Provides three pool front ends. The dynamic controller builds a UnityObjectPool per prefab name
 * on first use, subscribes its virtual hooks to the pool's events, and stamps each created slot
 * with that name so ReleaseSlot can route the instance back by CollectionKey. The folder and list
 * controllers only override the prefab and size maps that AbstractMultitypedPoolController asks
 * for. One loads every prefab under a Resources folder and the other reads a serialized list; both
 * are keyed by each slot's CollectionKey and built once, lazily, through Items.
 */
using System.Collections.Generic;
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.Collections;
using UnityEngine;

public class ArgoMultitypedDynamicInitPullController<T> : MonoBehaviour where T : MonoBehaviour, IChangeableCollectionKeyProvider<string>
{
    public GameObject InstancesContainer;
    /// <summary>
    /// Pool size used when TakeSlot meets an unregistered prefab.
    /// </summary>
    public int DefaultPullSize = 10;

    /// <summary>
    /// Keyed by the prefab's object name, so two different prefabs with the same name share one
    /// entry and the second registration is ignored.
    /// </summary>
    protected Dictionary<string, T> prefabs = new Dictionary<string,T>();
    protected Dictionary<string, UnityObjectPool<T>> instancesPools = new Dictionary<string, UnityObjectPool<T>>();

    public bool IsPrefabTypeRegistered(T prefab)
    {
        return prefabs.ContainsKey(prefab.name);
    }

    public void RegisterPrefabType(T prefab, int pullSize)
    {
        string prefabKey = prefab.name;
        if (!IsPrefabTypeRegistered(prefab))
        {
            prefabs.Add(prefabKey, prefab);

            var pool = new UnityObjectPool<T>(prefab, InstancesContainer, pullSize);
            pool.OnAfterTake += onAfterTake;
            pool.OnBeforeRelease += onBeforeRelease;
            pool.OnAfterRelease += onAfterRelease;
            pool.OnBeforeDestroy += onBeforeDelete;
            // The key is captured per pool, so onCreate stamps each slot with the name of the
            // prefab it came from, which ReleaseSlot relies on.
            pool.OnSlotCreate += (slot) => onCreate(prefabKey, slot);
            // Slots are generated after all handlers are attached, so the initial slots also pass
            // through onCreate and get their key.
            pool.GenerateSlots(pullSize);

            instancesPools.Add(prefabKey, pool);
        }
    }

    public T TakeSlot(T prefab)
    {
        // The hook runs before registration, so on a first take it sees a prefab that has no pool
        // yet.
        onBeforeTake(prefab.gameObject.name);
        if (!IsPrefabTypeRegistered(prefab))
        {
            RegisterPrefabType(prefab, DefaultPullSize);
        }

        return instancesPools[prefab.name].TakeSlot();
    }

    public void ReleaseSlot(T prefabInstance)
    {
        // Routes by the key set in onCreate. A key with no pool makes the dictionary indexer throw
        // KeyNotFoundException.
        instancesPools[prefabInstance.CollectionKey].ReleaseSlot(prefabInstance);
    }

    public void Clear()
    {
        onBeforePullClear();
        foreach (var pool in instancesPools.Values)
        {
            pool.Clear();
        }
        // Both maps are emptied, so later takes register prefabs again from scratch.
        instancesPools.Clear();

        prefabs.Clear();
    }

    protected virtual void onBeforePullClear()
    {

    }

    protected virtual void onCreate(string prefabKey, T slot)
    {
        slot.CollectionKey = prefabKey;
    }

    protected virtual void onBeforeTake(string prefabKey)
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
        slot.transform.parent = InstancesContainer.transform;
    }

    protected virtual void onBeforeDelete(T slot)
    {
    }
}

public class ArgoMultitypedFolderInitPoolController<TSlot, TKey> : AbstractMultitypedPoolController<TSlot, TKey> where TSlot : MonoBehaviour, ICollectionKeyProvider<TKey>
{
    public ArgoMultitypedFolderInitPoolController() : base(false)
    { }

    public string FolderPath = "ExampleFolder";
    public int DefaultSize = 10;
    
    /// <summary>
    /// Built on the first read of Items and then kept, so later changes to FolderPath do not
    /// rebuild it.
    /// </summary>
    private Dictionary<TKey, TSlot> items;
    
    public Dictionary<TKey, TSlot> Items
    {
        get
        {
            if (null == items)
            {
                items = generateItemsDictionary();
            }
            return items;
        }
    }

    public void ReleaseSlot(TSlot slot)
    {
        ReleaseSlot(slot.CollectionKey, slot);
    }

    protected override Dictionary<TKey, TSlot> getPullPrefabs()
    {
        return Items;
    }


    protected override Dictionary<TKey, int> getPullSizes()
    {
        var customPullSizes = getCustomPullSizes();
        // TKey must be an enum here, because Enum.GetValues throws ArgumentException otherwise.
        // Each value gets DefaultSize unless a custom size is given, whether or not a prefab
        // exists for it. For example, an enum A, B, C with custom B 3 gives B 3 and A and C 10.
        var len = System.Enum.GetValues(typeof(TKey));
        foreach (TKey key in len)
        {
            if (!customPullSizes.ContainsKey(key))
            {
                customPullSizes.Add(key, DefaultSize);
            }
        }

        return customPullSizes;
    }

    protected virtual Dictionary<TKey, int> getCustomPullSizes()
    {
        return new Dictionary<TKey, int>();
    }

    private Dictionary<TKey, TSlot> generateItemsDictionary()
    {
        // Reads the file system under Assets/Resources relative to the working directory, then
        // loads each prefab through Resources by its path without extension.
        System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(string.Format("Assets/Resources/{0}", FolderPath));

        if (!di.Exists)
        {
            ArgoFramework.DebugController.LogError<ILogContext>("Error! DravonexMultitypedListInitPoolController<" + typeof(TKey) + "," + typeof(TSlot) + ">.generateObstaclesDictionary() - nullable init value", gameObject);
            return new Dictionary<TKey, TSlot>();
        }

        var allFiles = di.GetFiles("*.prefab");
        var tmpList = new List<TSlot>();

        foreach (var file in allFiles)
        {
            var tmpPath = string.Format("{0}/{1}", FolderPath, System.IO.Path.GetFileNameWithoutExtension(file.Name));
            GameObject prefabObject = UnityEngine.Resources.Load(tmpPath) as GameObject;
            var slot = prefabObject.GetComponent<TSlot>();
            // Prefabs without a TSlot component are skipped without a log.
            if (null != slot)
            {
                tmpList.Add(slot);
                ArgoFramework.DebugController.Log<ILogContext>("--------------------- DravonexMultitypedListInitPoolController<" + typeof(TKey) + "," + typeof(TSlot) + ">.generateObstaclesDictionary(): load item <" + slot.CollectionKey + ">'" + tmpPath + "'");
            }
        }

        var result = new Dictionary<TKey, TSlot>();
        foreach (var slot in tmpList)
        {
            if (null == slot)
            {
                ArgoFramework.DebugController.LogError<ILogContext>("Error! DravonexMultitypedListInitPoolController<" + typeof(TKey) + "," + typeof(TSlot) + ">.generateObstaclesDictionary() - nullable init value", gameObject);
                continue;
            }
            // A duplicate key keeps the slot found first and logs an error for the later one.
            if (result.ContainsKey(slot.CollectionKey))
            {
                ArgoFramework.DebugController.LogError<ILogContext>("Error! AbstractMultitypedPoolController<" + typeof(TKey) + "," + typeof(TSlot) + ">.generateObstaclesDictionary() - dublicase key '" + slot.CollectionKey + "'", gameObject);
            }
            else
            {
                result.Add(slot.CollectionKey, slot);
            }
        }
        
        return result;
    }
}

public class ArgoMultitypedListInitPoolController<TSlot, TKey> : AbstractMultitypedPoolController<TSlot, TKey> where TSlot : MonoBehaviour, ICollectionKeyProvider<TKey>
{
    public ArgoMultitypedListInitPoolController(bool withoutChangeActive = false) : base(withoutChangeActive)
    { }

    public List<TSlot> InitItemsList;
    public int DefaultSize = 10;
    
    private Dictionary<TKey, TSlot> items;
    
    public Dictionary<TKey, TSlot> Items
    {
        get
        {
            if (null == items)
            {
                items = generateItemsDictionary();
            }
            return items;
        }
    }

    public void ReleaseSlot(TSlot slot)
    {
        ReleaseSlot(slot.CollectionKey, slot);
    }

    protected override Dictionary<TKey, TSlot> getPullPrefabs()
    {
        return Items;
    }


    protected override Dictionary<TKey, int> getPullSizes()
    {
        var customPullSizes = getCustomPullSizes();
        var pullPrefabs = getPullPrefabs();
        // Unlike the folder controller, sizes are filled in only for keys that have a prefab in
        // the list, so TKey need not be an enum.
        foreach (var key in pullPrefabs.Keys)
        {
            if (!customPullSizes.ContainsKey(key))
            {
                customPullSizes.Add(key, DefaultSize);
            }
        }
        return customPullSizes;
    }

    protected virtual Dictionary<TKey, int> getCustomPullSizes()
    {
        return new Dictionary<TKey, int>();
    }

    private Dictionary<TKey, TSlot> generateItemsDictionary()
    {
        var generatedDictionary = new Dictionary<TKey, TSlot>();

        foreach (var slot in InitItemsList)
        {
            if (null == slot)
            {
                ArgoFramework.DebugController.LogError<ILogContext>("Error! DravonexMultitypedListInitPoolController<" + typeof(TKey) + "," + typeof(TSlot) + ">.generateObstaclesDictionary() - nullable init value", gameObject);
                continue;
            }
            // Duplicates keep the earlier list entry.
            if (generatedDictionary.ContainsKey(slot.CollectionKey))
            {
                ArgoFramework.DebugController.LogError<ILogContext>("Error! AbstractMultitypedPoolController<" + typeof(TKey) + "," + typeof(TSlot) + ">.generateObstaclesDictionary() - dublicase key '" + slot.CollectionKey + "'", gameObject);
            }
            else
            {
                generatedDictionary.Add(slot.CollectionKey, slot);
            }
        }
        
        return generatedDictionary;
    }
}
