/*
 * Selects whether a simulation uses easing or an AnimationCurve.
 */
namespace Assets.ArgoFramework.Scripts.Core.Tween.TweenSimulators.SimulateFunctions
{
	public enum SimulateFunctionType
	{
		Easing,
		AnimationCurve
	}
}
