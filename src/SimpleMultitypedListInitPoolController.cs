/*
 * A pool controller configured from a list of prefabs, keyed by each prefab's concrete runtime
 * type. The prefab map is built once and cached. Every prefab without a custom size gets
 * DefaultSize.
 */
using System;
using System.Collections.Generic;
using ArgoFramework;

public class SimpleMultitypedListInitPoolController<TSlot> : SimpleMultitypedPoolController<TSlot> where TSlot : UnityEngine.MonoBehaviour
{
    public SimpleMultitypedListInitPoolController()
    {
    }

    public List<TSlot> InitItemsList;
    public int DefaultSize = 10;

    private Dictionary<Type, TSlot> items;

    /// <summary>
    /// Built on first access from InitItemsList, so the list must be assigned by then. Later edits
    /// to the list are not picked up.
    /// </summary>
    public Dictionary<Type, TSlot> Items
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

    protected override Dictionary<Type, TSlot> getPullPrefabs()
    {
        return Items;
    }

    protected override Dictionary<Type, int> getPullSizes()
    {
        // Example: prefabs of types A and B with a custom size of A = 3 give A = 3 and B = 10 at
        // the default DefaultSize.
        var customPullSizes = getCustomPullSizes();
        var pullPrefabs = getPullPrefabs();
        foreach (var key in pullPrefabs.Keys)
        {
            if (!customPullSizes.ContainsKey(key))
            {
                customPullSizes.Add(key, DefaultSize);
            }
        }

        return customPullSizes;
    }

    protected virtual Dictionary<Type, int> getCustomPullSizes()
    {
        return new Dictionary<Type, int>();
    }

    private Dictionary<Type, TSlot> generateItemsDictionary()
    {
        var generatedDictionary = new Dictionary<Type, TSlot>();

        foreach (var slot in InitItemsList)
        {
            if (null == slot)
            {
                DebugController.LogError<ILogContext>("Error! SimpleMultitypedListInitPoolController<" + typeof(TSlot) + ">.generateItemsDictionary() - nullable init value", gameObject);
                continue;
            }

            var key = slot.GetType();
            // A second prefab of the same concrete type is logged and skipped, so the first one is
            // kept.
            if (generatedDictionary.ContainsKey(key))
            {
                DebugController.LogError<ILogContext>("Error! SimpleMultitypedListInitPoolController<" + typeof(TSlot) + ">.generateItemsDictionary() - dublicate key '" + key + "'", gameObject);
            }
            else
            {
                generatedDictionary.Add(key, slot);
            }
        }

        return generatedDictionary;
    }
}
