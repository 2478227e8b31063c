/*
 * Position tween that picks TweenType.Move for global space and MoveLocal otherwise, then lets
 * Vector3Tween ease the three coordinates. The short constructor snaps to a position with no
 * duration, and static Play starts a tween at once and returns it.
 */
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects.Base;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects
{
    /// <summary>
    /// Eases the position (local or world by space).
    /// </summary>
    public class MoveTween : Vector3Tween
    {
        /// <summary>
        /// Any space other than Global, including the default Local, maps to MoveLocal.
        /// </summary>
        public MoveTween(object target, Vector3 end, float duration = 0f, EaseType ease = EaseType.Linear,
            TweenSpace space = TweenSpace.Local, TweenEndValueType endValueType = TweenEndValueType.To,
            Callback callback = null)
            : base(target, end, duration, ease, space == TweenSpace.Global ? TweenType.Move : TweenType.MoveLocal,
                endValueType, callback)
        {
        }

        public MoveTween(object target, Vector3 end, TweenSpace space)
            : this(target, end, 0f, EaseType.Linear, space)
        {
        }

        public static SimulateScenarioItem Play(object target, Vector3 end, float duration, EaseType ease, TweenSpace space)
        {
            return new MoveTween(target, end, duration, ease, space).PlayAndReturnSelf();
        }
    }
}
