/*
 * Serializable pair that ties a booster type to a world position.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Scenes.Levels.Waves.Conditions.Teaching.Prototype
{
    [Serializable]
    public class TapPosition
    {
        public BoosterType BoosterType;
        public Vector3 Position;
    }
}
