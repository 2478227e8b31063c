/*
 * Pools Smash effects, with the starting size taken from the InitialPoolSize field. SmashPoolKey
 * pairs a level number with a creep type.
 */
using Assets.ArgoFramework.Scripts.Core.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.Scripts.Scenes.MainScene.Creeps.Pools
{
    public class SmashPool : ArgoPoolController<Smash> {
        public int InitialPoolSize;
        public List<SmashPoolKey> Keys;

        public SmashPool() : base(false)
        {
        }

        public override int GetInitialPoolSize()
        {
            return InitialPoolSize;
        }
    }

    [Serializable]
    public class SmashPoolKey
    {
        public int Level;
        public Levels.CreepType CreepType;
    }
}
