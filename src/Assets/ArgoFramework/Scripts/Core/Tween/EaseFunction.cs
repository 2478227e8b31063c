/*
 * Easing signature mapping time, start, end and duration to a value.
 */
namespace Assets.ArgoFramework.Scripts.Core.Tween
{
	public delegate float EaseFunction ( float curTime, float startValue, float endValue, float duration );
}
