/*
 * Scales ArgoTime's smoothed delta and fixed delta by TimeModifier, so 0.5 gives half-speed deltas
 * and 0 stops time for callers that use this manager.
 */
using Assets.ArgoFramework.Scripts.Core.TimeUtils;
using UnityEngine;

namespace Assets.Scripts.Core
{
    public class SimpleTimeManager : IArgoTimeManager
    {
        public float TimeModifier = 1f;

        public float GetDeltaTime()
        {
            return Assets.ArgoFramework.Scripts.Core.TimeUtils.ArgoTime.DeltaTime * TimeModifier;
        }

        public float GetFixedDeltaTime()
        {
            return Assets.ArgoFramework.Scripts.Core.TimeUtils.ArgoTime.FixedDeltaTime * TimeModifier;
        }
    }
}
