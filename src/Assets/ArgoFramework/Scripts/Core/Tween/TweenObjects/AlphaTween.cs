/*
 * A tween that fades alpha. Every constructor turns its easing argument into an ISimulateFunction
 * and passes TweenType.Alpha down to FloatTween, so the value providers found for the target
 * decide what is faded. The first constructor leaves Target null. Static Play builds a tween and
 * starts it at once through PlayAndReturnSelf, returning it as a SimulateScenarioItem that can be
 * waited on or stopped.
 */
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects.Base;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenSimulators.SimulateFunctions;

namespace Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects
{
    /// <summary>
    /// Fades NGUI rects or renderers (see ValueProviderBuilder). Without a target it is a template for
    /// targets.PlayAndReturnSelf(tween).
    /// </summary>
    public class AlphaTween : FloatTween
    {
        public AlphaTween(float end, float duration) : this(null, end, duration)
        {
        }

        public AlphaTween(object target, float end, float duration = 0f, EaseType ease = EaseType.Linear,
            TweenEndValueType endValueType = TweenEndValueType.To, Callback callback = null)
            : this(target, end, duration, Function(ease), endValueType, callback)
        {
        }

        /// <summary>
        /// A zero-duration form: on Play, the first step already writes the end value and the tween
        /// completes in that frame.
        /// </summary>
        public AlphaTween(object target, float end, TweenEndValueType endValueType, Callback callback = null)
            : this(target, end, 0f, EaseType.Linear, endValueType, callback)
        {
        }

        public AlphaTween(object target, float end, float duration, EaseFunction ease,
            TweenEndValueType endValueType = TweenEndValueType.To, Callback callback = null)
            : this(target, end, duration, Function(ease), endValueType, callback)
        {
        }

        public AlphaTween(object target, float end, float duration, ISimulateFunction ease,
            TweenEndValueType endValueType = TweenEndValueType.To, Callback callback = null)
            : base(target, end, duration, ease, TweenType.Alpha, endValueType, callback)
        {
        }

        /// <summary>
        /// Duration defaults to 0, so if no duration is given the fade jumps straight to the end
        /// value.
        /// </summary>
        public static SimulateScenarioItem Play(object target, float end, float duration = 0f, EaseType ease = EaseType.Linear,
            TweenEndValueType endValueType = TweenEndValueType.To, Callback callback = null)
        {
            return new AlphaTween(target, end, duration, ease, endValueType, callback).PlayAndReturnSelf();
        }
    }
}
