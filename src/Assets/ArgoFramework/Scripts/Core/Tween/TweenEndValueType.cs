/*
 * Three end-value modes for tweens: To, Shift and On.
 */
namespace Assets.ArgoFramework.Scripts.Core.Tween
{
	public enum TweenEndValueType
	{
		To,
		Shift,
		On
	}
}
