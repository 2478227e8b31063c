/*
 * Indexes the serialized creep pools by creep type and the smash pools by level and creep type
 * when the object wakes. Callers can then pause every taken slot, release all creeps, or look up a
 * smash pool. GetSmashPool reads the dictionary that Awake builds, so Awake must have run first.
 */
using System;
using System.Collections.Generic;
using ArgoFramework;
using Assets.Scripts.Scenes.Levels;
using Assets.Scripts.Scenes.MainScene.Creeps.CreepTypes;
using Assets.Scripts.Scenes.MainScene.Creeps.Pools;
using UnityEngine;


[ExecuteInEditMode]
public class SpawnController : MonoBehaviour, ILogContext
{
	[SerializeField]
	private CreepPoolController[] pools;
	[SerializeField]
	private SmashPool[] smashPools;
	[NonSerialized]
	public Dictionary<CreepType, CreepPoolController> PoolsDic;
	[NonSerialized]
	private Dictionary<int, Dictionary<CreepType, SmashPool>> SmashPoolsDic;
	public float Radius = 2f;
	
	// Use this for initialization
	void Awake ()
	{
	    PoolsDic = new Dictionary<CreepType, CreepPoolController>();
	    foreach (var creepPoolController in pools)
	    {
	        // A later pool with the same CreepType replaces an earlier one in the dictionary.
	        PoolsDic[creepPoolController.CreepType] = creepPoolController;
	    }
	    SmashPoolsDic = new Dictionary<int, Dictionary<CreepType, SmashPool>>();
	    foreach (var smashPool in smashPools)
	    {
	        // One smash pool can serve several level and creep-type keys; a repeated key keeps the
	        // last pool listed.
	        foreach (var k in smashPool.Keys)
	        {
	            if (!SmashPoolsDic.ContainsKey(k.Level))
	            {
	                SmashPoolsDic[k.Level] = new Dictionary<CreepType, SmashPool>();
	            }
	            SmashPoolsDic[k.Level][k.CreepType] = smashPool;
	        }
	    }
	}

    /// <summary>
    /// Walks the serialized array rather than PoolsDic, so it passes state to Pause on every taken
    /// slot of every listed pool, duplicates included.
    /// </summary>
    public void Lock(bool state)
    {
        foreach (var creepPoolController in pools)
        {
            foreach (var takenSlot in creepPoolController.GetTakenSlots())
            {
                takenSlot.Pause(state);
            }
        }
    }

    public void ReleaseAllCreeps()
    {
        foreach (var creepPoolController in pools)
        {
            creepPoolController.ReleaseAll();
        }
    }

    /// <summary>
    /// Returns null when the level or the creep type has no entry; for example, level 3 gives null
    /// when only levels 1 and 2 were registered.
    /// </summary>
    public SmashPool GetSmashPool(int level, CreepType creepType)
    {
        return (!SmashPoolsDic.ContainsKey(level) || !SmashPoolsDic[level].ContainsKey(creepType)) ? null : SmashPoolsDic[level][creepType];
    }
}
