/*
 * A pool controller keyed by slot type, whose generic take and release derive the key from a type.
 */
using System;
using Assets.ArgoFramework.Scripts.Core.Collections;

public abstract class SimpleMultitypedPoolController<TSlot> : AbstractMultitypedPoolController<TSlot, Type> where TSlot : UnityEngine.MonoBehaviour
{
    protected SimpleMultitypedPoolController() : base(false)
    {
    }

    public TSlotImpl TakeSlot<TSlotImpl>() where TSlotImpl : TSlot
    {
        // The key is the exact requested type, so asking for a base type of a pooled prefab
        // returns null.
        var key = typeof (TSlotImpl);
        return TakeSlot(key) as TSlotImpl;
    }

    public void ReleaseSlot<TSlotImpl>(TSlotImpl slot) where TSlotImpl : TSlot
    {
        // Uses the slot's runtime type, which can differ from TSlotImpl.
        var key = slot.GetType();
        ReleaseSlot(key, slot);
    }

    protected sealed override void onAfterTake(Type u, TSlot slot)
    {
        base.onAfterTake(u, slot);
    }
}
