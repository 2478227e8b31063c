/*
 * A loggable function object with the same parameters and return type as the EaseFunction
 * delegate.
 */
using ArgoFramework;

namespace Assets.ArgoFramework.Scripts.Core.Tween.TweenSimulators.SimulateFunctions
{
	public interface ISimulateFunction : ILogContext
	{
		float Invoke(float time, float startValue, float endValue, float duration);
	}
}
