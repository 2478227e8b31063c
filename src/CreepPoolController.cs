/*
 * Pools creeps of one type and parks each creep at StartPosition when it is created or released.
 * Each taken creep is given a spawn scale, and a released creep has its motion stopped first.
 * ReleaseAll and GetTakenSlots work on the taken creeps from the base pool's getTakenSlots.
 */
using Assets.ArgoFramework.Scripts.Core.Collections;
using Assets.Scripts.Scenes.Levels;
using UnityEngine;
using Assets.Scripts.Scenes.MainScene.Creeps.CreepTypes;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.Scripts.Scenes;

public class CreepPoolController : WatchingArgoPoolController<CreepBase>
{
    public int InitiallPollSize = 7;

	public CreepType CreepType;
	public string ConditionSpriteName;
	public Vector3 StartSize = new Vector3(32,32,32);
	public Vector3 EndSize = new Vector3(32,32,32);
	public Vector3 StartPosition = new Vector3(0, 5000, 0);
	public float Radius;

    private CreepBase withTrajectory;

	public CreepPoolController() : base(false)
	{
	}

    public override int GetInitialPoolSize()
    {
        return InitiallPollSize;
    }

    protected override void onSlotCreate(CreepBase slot)
    {
        base.onSlotCreate(slot);
        slot.transform.localPosition = StartPosition;
        slot.Pool = this;
    }

    protected override void onAfterTake(CreepBase slot)
    {
        base.onAfterTake(slot);
        slot.PrepareSpawn(getScale());
    }

    protected override void onBeforeRelease(CreepBase slot)
    {
        base.onBeforeRelease(slot);
        slot.StopMotion();
        slot.transform.localPosition = StartPosition;
    }

    public void ReleaseAll()
    {
        foreach (var creep in getTakenSlots(false))
        {
            creep.ReleaseSlot();
        }
    }

    public IEnumerable<CreepBase> GetTakenSlots()
    {
        return getTakenSlots(false);
    }

    private Vector3 getScale()
    {
        // The scale is a random blend between StartSize and EndSize, or exactly EndSize when the
        // slow-gadget flag is set. With the default sizes both ends are 32, so the result is 32
        // either way.
        return StartSize + (!Singleton<Game>.Instance.IsSlowGadget ? Random.Range(0.0f, 1.0f) : 1.0f) * (EndSize - StartSize);
    }
}
