/*
 * Rotation tween that always uses TweenEndValueType.Shift, so the given angles are added to the
 * values the providers report at the start of the run rather than set as a target. It passes no
 * callback. Space Global maps to TweenType.Rotation and anything else to RotationLocal.
 */
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects.Base;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenSimulators.SimulateFunctions;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects
{
    /// <summary>
    /// Turns by the given Euler angles (added to the angles at Play), local or world by space.
    /// </summary>
    public class RotationTween : Vector3Tween
    {
        public RotationTween(object target, Vector3 angles, float duration, EaseType ease = EaseType.Linear,
            TweenSpace space = TweenSpace.Local)
            : this(target, angles, duration, Function(ease), space)
        {
        }

        public RotationTween(object target, Vector3 angles, float duration, EaseFunction ease)
            : this(target, angles, duration, Function(ease), TweenSpace.Local)
        {
        }

        /// <summary>
        /// For example, a start of (0,90,0) with angles (0,180,0) ends at (0,270,0).
        /// </summary>
        public RotationTween(object target, Vector3 angles, float duration, ISimulateFunction ease,
            TweenSpace space = TweenSpace.Local)
            : base(target, angles, duration, ease, space == TweenSpace.Global ? TweenType.Rotation : TweenType.RotationLocal,
                TweenEndValueType.Shift, null)
        {
        }
    }
}
