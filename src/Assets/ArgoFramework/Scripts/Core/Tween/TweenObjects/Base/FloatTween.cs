/*
 * Float tween over the target's value providers, with the TweenType chosen by the caller and
 * FloatNumber by default. The constructors differ only in how the easing is given, and all of them
 * end in the ISimulateFunction form. Add and Interpolate plug plain float arithmetic into
 * ValueTween.
 */
using Assets.ArgoFramework.Scripts.Core.Tween.TweenSimulators.SimulateFunctions;

namespace Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects.Base
{
    /// <summary>
    /// Eases a float: of value providers, or the number shown by a UILabel (TweenType.IntNumber writes whole
    /// numbers).
    /// </summary>
    public class FloatTween : ValueTween<float>
    {
        public FloatTween(object target, float end, float duration, EaseType ease = EaseType.Linear,
            TweenType tweenType = TweenType.FloatNumber, TweenEndValueType endValueType = TweenEndValueType.To,
            Callback callback = null)
            : this(target, end, duration, Function(ease), tweenType, endValueType, callback)
        {
        }

        public FloatTween(object target, float end, float duration, EaseFunction ease,
            TweenType tweenType = TweenType.FloatNumber, TweenEndValueType endValueType = TweenEndValueType.To,
            Callback callback = null)
            : this(target, end, duration, Function(ease), tweenType, endValueType, callback)
        {
        }

        public FloatTween(object target, float end, float duration, ISimulateFunction ease, TweenType tweenType,
            TweenEndValueType endValueType, Callback callback)
            : base(target, tweenType, end, duration, ease, endValueType, callback)
        {
        }

        protected override float Add(float value, float shift)
        {
            // Used for end value types other than To: a start of 0.2 with end 0.5 moves toward
            // 0.7.
            return value + shift;
        }

        protected override float Interpolate(float time, float from, float to)
        {
            // A float has a single component, so one Ease call covers the whole value.
            return Ease(time, from, to);
        }
    }
}
