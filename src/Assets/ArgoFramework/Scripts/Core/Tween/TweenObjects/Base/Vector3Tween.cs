/*
 * Vector3 version of ValueTween: addition is vector addition, and interpolation eases x, y and z
 * separately with the same curve and time. The public constructor takes an EaseType, while
 * subclasses can pass an ISimulateFunction directly.
 */
using Assets.ArgoFramework.Scripts.Core.Tween.TweenSimulators.SimulateFunctions;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects.Base
{
    /// <summary>
    /// Eases a Vector3 component by component.
    /// </summary>
    public class Vector3Tween : ValueTween<Vector3>
    {
        public Vector3Tween(object target, Vector3 end, float duration, EaseType ease, TweenType tweenType,
            TweenEndValueType endValueType, Callback callback)
            : this(target, end, duration, Function(ease), tweenType, endValueType, callback)
        {
        }

        protected Vector3Tween(object target, Vector3 end, float duration, ISimulateFunction ease, TweenType tweenType,
            TweenEndValueType endValueType, Callback callback)
            : base(target, tweenType, end, duration, ease, endValueType, callback)
        {
        }

        protected override Vector3 Add(Vector3 value, Vector3 shift)
        {
            return value + shift;
        }

        protected override Vector3 Interpolate(float time, Vector3 from, Vector3 to)
        {
            // All three axes share one time, so they reach their ends together; for example, a
            // linear ease from (0,0,0) to (2,4,0) gives (1,2,0) at half time.
            return new Vector3(Ease(time, from.x, to.x), Ease(time, from.y, to.y), Ease(time, from.z, to.z));
        }
    }
}
