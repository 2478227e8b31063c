/*
 * Adapts an EaseFunction delegate, such as an entry of TweenPerformer.Ease, to ISimulateFunction
 * by passing every Invoke call and its arguments on unchanged.
 */
namespace Assets.ArgoFramework.Scripts.Core.Tween.TweenSimulators.SimulateFunctions
{
    public class EaseSimulateFunction : ISimulateFunction
    {
        private readonly EaseFunction ease;

        public EaseSimulateFunction(EaseFunction ease)
        {
            this.ease = ease;
        }

        public float Invoke(float time, float startValue, float endValue, float duration)
        {
            return ease(time, startValue, endValue, duration);
        }
    }
}
