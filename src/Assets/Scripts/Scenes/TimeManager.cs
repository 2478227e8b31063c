/*
 * Scales the framework's frame time and fixed-step time by one shared multiplier. Setting
 * TimeModifier to 0.5 halves both values, 0 stops them, and the default 1 leaves them unchanged.
 */
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.TimeUtils;
using UnityEngine;

namespace Assets.Scripts.Scenes
{
    public class TimeManager : Singleton<TimeManager>, IArgoTimeManager
    {
        public float TimeModifier = 1f;
        protected override void Init(GameObject root)
        { }

        public float GetDeltaTime()
        {
            return ArgoTime.DeltaTime * TimeModifier;
        }

        public float GetFixedDeltaTime()
        {
            return ArgoTime.FixedDeltaTime * TimeModifier;
        }
    }
}
