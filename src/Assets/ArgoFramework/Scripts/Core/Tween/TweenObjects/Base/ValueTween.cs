/*
 * Generic engine of the value tweens. At the start of each run it asks ValueProviderBuilder for
 * the target's providers of type T and records their current values. Each frame it writes an eased
 * value into every provider, and subclasses define how T is added and interpolated.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenSimulators.SimulateFunctions;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenValueProviders.Base;

namespace Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects.Base
{
    /// <summary>
    /// Eases the values of the target's providers (see ValueProviderBuilder) from the values they have at
    /// Play to the end value (To) or to start + end value (Shift, On).
    /// </summary>
    public abstract class ValueTween<T> : BaseTween
    {
        private readonly TweenType tweenType;
        private readonly T end;
        private readonly TweenEndValueType endValueType;
        /// <summary>
        /// Rebuilt in OnStart at each fresh run, so a Target changed between runs is picked up. The
        /// starts list holds each provider's value at that moment, index for index.
        /// </summary>
        private List<IValueProvider<T>> providers;
        private List<T> starts;

        protected ValueTween(object target, TweenType tweenType, T end, float duration, ISimulateFunction ease,
            TweenEndValueType endValueType, Callback callback)
            : base(target, duration, ease, callback)
        {
            this.tweenType = tweenType;
            this.end = end;
            this.endValueType = endValueType;
        }

        protected override void OnStart()
        {
            providers = new List<IValueProvider<T>>(ValueProviderBuilder.Instance.GetProviders<T>(tweenType, Target));
            starts = providers.ConvertAll(provider => provider.Value);
        }

        protected override void OnSimulate(float time)
        {
            for (var i = 0; i < providers.Count; i++)
            {
                // Any type other than To offsets from the recorded start; for example, start 2 and
                // end 3 give a target of 5.
                var to = endValueType == TweenEndValueType.To ? end : Add(starts[i], end);
                providers[i].Value = Interpolate(time, starts[i], to);
            }
        }

        protected abstract T Add(T value, T shift);

        protected abstract T Interpolate(float time, T from, T to);
    }
}
