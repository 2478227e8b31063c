/*
 * Pool of BackStar slots whose initial size comes from the inspector field InitialPoolSize. Every
 * new slot and every released slot is reset to Value 0 and shifted off screen. The shift is twice
 * the UI root's active width to the left and twice its active height down.
 */
using Assets.Scripts.Scenes.MainScene;

using Assets.ArgoFramework.Scripts.Core.Collections;

using Assets.ArgoFramework.Scripts.Core.Helpers;

using Assets.Scripts.CommonImpl.Players;
using Assets.ArgoFramework.Scripts.Core.Singletons;

using UnityEngine;

using Random = UnityEngine.Random;

public class BackStarPool : ArgoPoolController<BackStar>
{
    public int InitialPoolSize;

    private UIRoot _root;

    public BackStarPool() : base(true)
    {
    }

    public override int GetInitialPoolSize()
    {
        return InitialPoolSize;
    }

    protected override void onSlotCreate(BackStar slot)
    {
        base.onSlotCreate(slot);
        releaseSlot(slot);
    }

    protected override void onAfterRelease(BackStar slot)
    {
        base.onAfterRelease(slot);

        // Stops the show scenario before the reset, so a tween still running cannot write Value
        // afterwards.
        slot.ShowScenarioItem.Stop();
        releaseSlot(slot);
    }

    private UIRoot root
    {
        get { return _root ?? (_root = GetComponentInParent<UIRoot>()); }
    }

    private void releaseSlot(BackStar slot)
    {
        slot.Value = 0;
        // The shift is added to the current position rather than assigned. The background
        // controller sets a fresh position each time it takes a slot.
        slot.transform.localPosition += Vector3.left * root.GetActiveWidth() * 2f + Vector3.down * root.activeHeight * 2f;
    }
}
