/*
 * Colour tween over the target's TweenType.Color providers, easing r, g, b and a on the same
 * curve. The second constructor sets or shifts the colour with no duration.
 */
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects.Base;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects
{
    /// <summary>
    /// Eases the colour of NGUI widgets, renderers or colour providers.
    /// </summary>
    public class ColorTween : ValueTween<Color>
    {
        public ColorTween(object target, Color end, float duration, EaseType ease,
            TweenEndValueType endValueType = TweenEndValueType.To, Callback callback = null)
            : base(target, TweenType.Color, end, duration, Function(ease), endValueType, callback)
        {
        }

        public ColorTween(object target, Color end, TweenEndValueType endValueType)
            : this(target, end, 0f, EaseType.Linear, endValueType)
        {
        }

        protected override Color Add(Color value, Color shift)
        {
            // Used for end value types other than To. Color addition works per channel without
            // clamping, so a shifted alpha can go past 1.
            return value + shift;
        }

        protected override Color Interpolate(float time, Color from, Color to)
        {
            return new Color(Ease(time, from.r, to.r), Ease(time, from.g, to.g), Ease(time, from.b, to.b),
                Ease(time, from.a, to.a));
        }
    }
}
