/*
 * Carousel-backed scroll controller that grows the item nearest the centre to maxScale and shrinks
 * the previously centred one back to normalScale, playing a sound and raising OnCentered on each
 * change. Init scales every item to normalScale, keeps one scale-scenario slot per item, and
 * subscribes to the inertial motor's drag and momentum events and to the centring component's
 * centre and finish events. Those handlers, and Update while dragging, call changeCentered, which
 * compares the carousel's closest-to-centre item with lastCentered. setNewScenarioForCurrentItem
 * always acts on CurrentIndex, so callers move the index to the target item before calling it.
 */
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.Audio;
using Assets.ArgoFramework.Scripts.Core.ConstantsContainers;
using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenSimulators.SimulateFunctions;
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class ItemsCarouselScrollController<T> : ItemsScrollController<T> where T : MonoBehaviour
{
    public Carousel.AbstractCarousel Carousel;
    public Carousel.InertialMotor InertialMotor;
    public Carousel.CarouselCenterOnChild CenterOnChild;
    
    [SerializeField]
    private Assets.ArgoFramework.Scripts.Core.ArgoMath.SimulateFunctionProvider scaleInFunction;
    [SerializeField]
    private Assets.ArgoFramework.Scripts.Core.ArgoMath.SimulateFunctionProvider scaleOutFunction;

    [SerializeField]
    private Vector3 normalScale = Vector3.one * 100f;
    [SerializeField]
    private Vector3 maxScale = Vector3.one * 150f;
    [SerializeField]
    private float scaleInTime = 0.5f;
    [SerializeField]
    private float scaleOutTime = 0.5f;

    [SerializeField]
    [ChooseFromRegisteredList(typeof(UISounds))]
    private string soundOnChange;

    /// <summary>
    /// One slot per item, aligned by index with items. A null slot means no scale tween has been
    /// started for that item.
    /// </summary>
    private List<ISyncScenarioItem> scaleScenarioItems = new List<ISyncScenarioItem>();

    /// <summary>
    /// Transform of the item last grown to maxScale. It is null until the first centring.
    /// </summary>
    private Transform lastCentered;

    public override void Init()
    {
        base.Init();
        // Cleared so that after Init there is exactly one slot per item.
        scaleScenarioItems.Clear();

        for (int index = 0; index < items.Count; index++)
        {
            var item = items[index];
            item.transform.localScale = normalScale;
            scaleScenarioItems.Add(null);
        }

        Carousel.Init(useTriggerBounds: true);
        Carousel.Sort();

        InertialMotor.OnDragStarted += OnDragStarted;
        InertialMotor.OnMomentumMove += tc;

        CenterOnChild.onCenter += OnCenter;
        CenterOnChild.onFinished += OnFinished;
    }

    public void RefreshAll()
    {
        for (int index = 0; index < items.Count; index++)
        {
            // Running tweens are stopped first so they cannot keep changing the scale after it is
            // reset to normalScale.
            if (scaleScenarioItems[index] != null)
            {
                scaleScenarioItems[index].Stop();
            }
            scaleScenarioItems[index] = null;

            var item = items[index];
            item.transform.localScale = normalScale;
        }
    }

    private void OnDragStarted()
    {
        if (OnScrollStarted != null)
        {
            OnScrollStarted();
        }
    }

    private void OnCenter(GameObject centeredObject)
    {
        changeCentered(true);
    }

    private void setNewScenarioForCurrentItem(Vector3 scale, float scaleTime, ISimulateFunction simulateFunction)
    {
        // Stopping the item's previous tween first keeps two tweens from driving its scale at
        // once.
        if (scaleScenarioItems[CurrentIndex] != null)
        {
            scaleScenarioItems[CurrentIndex].Stop();
        }
        // Each call wraps a single ScaleTween in its own SyncScenario and stores it in the item's
        // slot.
        scaleScenarioItems[CurrentIndex] = new SyncScenario(new ScaleTween(CurrentItem.gameObject, scale, scaleTime, simulateFunction, TweenEndValueType.To, null));
        scaleScenarioItems[CurrentIndex].Play();
    }

    /// <summary>
    /// Finds lastCentered in items, moves currentIndex to it and tweens it back to normalScale.
    /// When lastCentered is null or not found, nothing happens and currentIndex is unchanged.
    /// </summary>
    private void shrinkLastCentered()
    {
        for (int index = 0; index < items.Count; index++)
        {
            if (items[index].transform == lastCentered)
            {
                currentIndex = index;
                setNewScenarioForCurrentItem(normalScale, scaleOutTime, scaleOutFunction.SimulateFunction);
                return;
            }
        }
    }

    private void OnFinished()
    {
        if (CenterOnChild.CenteredObject == null)
        {
            return;
        }

        // The CurrentItem setter runs SetCurrent for the centred item. The changeCentered call
        // that follows then normally finds it equal to lastCentered and only raises
        // OnCentered(true).
        CurrentItem = CenterOnChild.CenteredObject.GetComponent<T>();
        changeCentered(true);
    }

    private void Update()
    {
        if (InertialMotor.IsDragging)
        {
            changeCentered(false);
        }
    }

    private void changeCentered(bool finished)
    {
        int centeredIndex = Carousel.GetClosestToCenterIndex(Vector3.zero);

        var centeredItem = items[centeredIndex];
        // Only a change of the centred item rescales items and plays the sound. Staying on the
        // same item just reports a finished centring.
        if (lastCentered == null || lastCentered.gameObject != centeredItem.gameObject)
        {
            // This must run before CurrentItem is reassigned, because it moves CurrentIndex to the
            // previously centred item to shrink it.
            if (lastCentered == null)
            {
                // On the first centring there is no previous item, so whatever CurrentIndex points
                // at is shrunk.
                setNewScenarioForCurrentItem(normalScale, scaleOutTime, scaleOutFunction.SimulateFunction);
            }
            else
            {
                shrinkLastCentered();
            }

            lastCentered = centeredItem.transform;

            // Through the setter this calls SetCurrent(index, false), which starts a shrink and
            // then a grow tween on this item. The next line restarts the grow tween.
            CurrentItem = centeredItem;

            setNewScenarioForCurrentItem(maxScale, scaleInTime, scaleInFunction.SimulateFunction);

            UIAudioPlayer.Instance.PlaySound(soundOnChange);

            if (OnCentered != null)
            {
                // finished is false for drag and momentum updates and true for the centring
                // callbacks.
                OnCentered(finished);
            }
        }
        else if (finished && OnCentered != null)
        {
            OnCentered(true);
        }
    }

    /// <summary>
    /// Shrinks the previous item and grows the one at index. When animated, the centring component
    /// moves the item into view and lastCentered is left for changeCentered to update. Otherwise it
    /// is set here.
    /// </summary>
    public override void SetCurrent(int index, bool animated)
    {
        shrinkLastCentered();
        currentIndex = index;
        if (animated)
        {
            CenterOnChild.CenterOn(CurrentItem.gameObject);
        }
        else
        {
            lastCentered = CurrentItem.transform;
        }
        setNewScenarioForCurrentItem(maxScale, scaleInTime, scaleInFunction.SimulateFunction);
    }

    /// <summary>
    /// Only starts centring. The scaling follows from the onCenter and onFinished callbacks through
    /// changeCentered.
    /// </summary>
    public override void Scroll(int index)
    {
        currentIndex = index;
        CenterOnChild.CenterOn(CurrentItem.gameObject);
    }

    /// <summary>
    /// Momentum-move handler. It re-checks the centred item without marking the centring finished.
    /// </summary>
    private void tc()
    {
        changeCentered(false);
    }
}
