/*
 * Generic base for controllers that create itemsCount instances of Prefab through PrefabHelper and
 * track a current index into them. Init builds the items list, which the index and item
 * properties, ScrollToNext and the keyboard handler in Update all read, so Init must run first.
 * Subclasses supply item setup, SetCurrent and Scroll.
 */
using Assets.ArgoFramework.Scripts.Core.Helpers;
using System;
using System.Collections.Generic;
using UnityEngine;
using ArgoFramework;

public abstract class ItemsScrollController<T> : MonoBehaviour where T : MonoBehaviour
{
    public T Prefab;

    protected List<T> items;
    public int CurrentIndex
    {
        get
        {
            return currentIndex;
        }
        set
        {
            // Out-of-range values are clamped to the nearest item, so 7 with 5 items selects index
            // 4, without animation.
            SetCurrent(Mathf.Clamp(value, min: 0, max: items.Count - 1), animated: false);
        }
    }
    protected int currentIndex;

    public T CurrentItem
    {
        get
        {
            return items[currentIndex];
        }
        protected set
        {
            // An item that is not in the list is ignored.
            var index = items.IndexOf(value);
            if (index >= 0)
            {
                SetCurrent(index, false);
            }
        }
    }

    public List<T> Items
    {
        get { return items; }
    }

    public System.Action<bool> OnCentered;
    public System.Action OnScrollStarted;

    protected abstract int itemsCount { get; }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            ScrollToNext(false);
        }

        if (Input.GetKeyDown(KeyCode.D))
        {
            ScrollToNext(true);
        }
    }

    public virtual void Init()
    {
        items = new List<T>();

        for (int number = 0; number < itemsCount; number++)
        {
            var obj = PrefabHelper.Instantiate<T>(Prefab, gameObject, true);
            // Appends items.Count, which equals number here, so the clones get suffixes 0, 1, 2
            // and so on.
            obj.gameObject.name += items.Count;
            initializeItem(number, obj);
            items.Add(obj);
        }
    }

    protected abstract void initializeItem(int number, T item);

    public void ScrollToNext(bool right)
    {
        // right steps to the lower index. D moves -1 and A moves +1, and the result is clamped at
        // both ends.
        currentIndex = Mathf.Clamp(currentIndex + (right ? -1 : 1), min: 0, max: items.Count - 1);
        Scroll(currentIndex);
    }

    public abstract void SetCurrent(int index, bool animated);
    public abstract void Scroll(int index);
}
