/*
 * Rotates a target along the shortest arc to Euler angles given as a Vector3, working in
 * quaternions rather than per-axis angles. The tween space picks the TweenType, which
 * ValueProviderBuilder maps to transform.rotation or transform.localRotation; the end value type
 * is always To, and no callback is passed.
 */
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects.Base;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects
{
    /// <summary>
    /// Turns the shortest way to the given Euler angles.
    /// </summary>
    public class ShortestRotationTween : ValueTween<Quaternion>
    {
        public ShortestRotationTween(object target, Vector3 end, float duration, EaseType ease = EaseType.Linear,
            TweenSpace tweenSpace = TweenSpace.Local)
            : base(target, tweenSpace == TweenSpace.Global ? TweenType.ShortestRotation : TweenType.ShortestRotationLocal,
                Quaternion.Euler(end), duration, Function(ease), TweenEndValueType.To, null)
        {
        }

        /// <summary>
        /// Quaternion multiplication is not commutative, so the order shift * value is part of how
        /// an offset is applied.
        /// </summary>
        protected override Quaternion Add(Quaternion value, Quaternion shift)
        {
            return shift * value;
        }

        protected override Quaternion Interpolate(float time, Quaternion from, Quaternion to)
        {
            // Ease turns time into a 0..1 fraction, which Slerp applies along the arc between the
            // two rotations.
            return Quaternion.Slerp(from, to, Ease(time, 0f, 1f));
        }
    }
}
