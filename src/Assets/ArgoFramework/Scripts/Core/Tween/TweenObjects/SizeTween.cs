/*
 * Tweens the size of an NGUI widget as a Vector2. TweenType.Size2D makes ValueProviderBuilder read
 * widget.localSize and write width and height rounded to whole pixels. Interpolate eases each axis
 * on its own between its start and end.
 */
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects.Base;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects
{
    /// <summary>
    /// Eases the size of NGUI widgets.
    /// </summary>
    public class SizeTween : ValueTween<Vector2>
    {
        public SizeTween(object target, Vector2 end, float duration, EaseType ease = EaseType.Linear,
            TweenEndValueType endValueType = TweenEndValueType.To, Callback callback = null)
            : base(target, TweenType.Size2D, end, duration, Function(ease), endValueType, callback)
        {
        }

        protected override Vector2 Add(Vector2 value, Vector2 shift)
        {
            return value + shift;
        }

        protected override Vector2 Interpolate(float time, Vector2 from, Vector2 to)
        {
            return new Vector2(Ease(time, from.x, to.x), Ease(time, from.y, to.y));
        }
    }
}
