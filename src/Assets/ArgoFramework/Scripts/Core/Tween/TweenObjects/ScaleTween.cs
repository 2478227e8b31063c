/*
 * Tweens a target's local scale as a Vector3 by passing TweenType.Scale to the Vector3Tween base,
 * and ValueProviderBuilder maps that type onto transform.localScale. The constructors that take an
 * EaseType turn it into a simulate function through Function and then chain to the constructor
 * that takes an ISimulateFunction. Play builds a tween and starts it in one call, returning what
 * PlayAndReturnSelf gives.
 */
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects.Base;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenSimulators.SimulateFunctions;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects
{
    /// <summary>
    /// Eases the local scale.
    /// </summary>
    public class ScaleTween : Vector3Tween
    {
        public ScaleTween(object target, Vector3 end, float duration = 0f, EaseType ease = EaseType.Linear,
            TweenEndValueType endValueType = TweenEndValueType.To, Callback callback = null)
            : this(target, end, duration, Function(ease), endValueType, callback)
        {
        }

        /// <summary>
        /// A shortcut for a tween with zero duration and a linear ease, where only the end value
        /// and its end value type are given.
        /// </summary>
        public ScaleTween(object target, Vector3 end, TweenEndValueType endValueType)
            : this(target, end, 0f, EaseType.Linear, endValueType)
        {
        }

        public ScaleTween(object target, Vector3 end, float duration, ISimulateFunction ease,
            TweenEndValueType endValueType = TweenEndValueType.To, Callback callback = null)
            : base(target, end, duration, ease, TweenType.Scale, endValueType, callback)
        {
        }

        public static SimulateScenarioItem Play(object target, Vector3 end, float duration, EaseType ease)
        {
            return new ScaleTween(target, end, duration, ease).PlayAndReturnSelf();
        }
    }
}
