/*
 * Common base of the tweens: a SimulateScenarioItem with no simulateable, whose subclasses
 * override OnStart and OnSimulate and call Ease to turn elapsed time into values. The easing is
 * fixed at construction, and OnComplete invokes the callback.
 */
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenSimulators.SimulateFunctions;

namespace Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects.Base
{
    /// <summary>
    /// A tween: a timed item easing values of its Target; the callback is invoked when it ends by itself.
    /// </summary>
    public abstract class BaseTween : SimulateScenarioItem
    {
        private readonly ISimulateFunction ease;
        private readonly Callback callback;

        protected BaseTween(object target, float duration, ISimulateFunction ease, Callback callback)
            : base(null, duration)
        {
            Target = target;
            this.ease = ease;
            this.callback = callback;
        }

        public object Target { get; set; }

        protected static ISimulateFunction Function(EaseType ease)
        {
            return new EaseSimulateFunction(TweenPerformer.Ease[ease]);
        }

        protected static ISimulateFunction Function(EaseFunction ease)
        {
            return new EaseSimulateFunction(ease);
        }

        protected float Ease(float time, float start, float end)
        {
            // At or past the duration the end value is returned unchanged, so the last frame lands
            // exactly on end whatever the curve gives. A 0-second tween therefore jumps straight
            // to end.
            return time >= duration ? end : ease.Invoke(time, start, end, duration);
        }

        protected override void OnComplete()
        {
            if (callback != null)
            {
                callback.Invoke();
            }
        }
    }
}
