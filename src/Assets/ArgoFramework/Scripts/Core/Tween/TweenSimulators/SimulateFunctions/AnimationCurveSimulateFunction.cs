using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.Tween.TweenSimulators.SimulateFunctions
{
    /// <summary>
    /// The curve, evaluated on 0..1 of the duration, gives the fraction of the way from start to end.
    /// </summary>
    public class AnimationCurveSimulateFunction : ISimulateFunction
    {
        private readonly AnimationCurve curve;

        public AnimationCurveSimulateFunction(AnimationCurve curve)
        {
            this.curve = curve;
        }

        public float Invoke(float time, float startValue, float endValue, float duration)
        {
            return startValue + (endValue - startValue) * curve.Evaluate(time / duration);
        }
    }
}
