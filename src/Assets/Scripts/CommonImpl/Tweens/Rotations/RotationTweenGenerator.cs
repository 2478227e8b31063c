using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects.Base;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenValueProviders.Base;
using UnityEngine;

namespace Assets.Scripts.CommonImpl.Tweens.Rotations
{
	/// <summary>
	/// Turns a transform towards a rotation along the shortest arc. The start rotation is taken
	/// when the item is built, so build it right before playing.
	/// </summary>
	public static class RotationTweenGenerator
	{
		public static ISyncScenarioItem RotateTo(Transform transform, Quaternion to, float duration, EaseType easeType)
		{
			return rotateTo(new RotationProvider(transform, to), Quaternion.Angle(transform.rotation, to), duration, easeType);
		}

		public static ISyncScenarioItem RotateTo(this GameObject gameObject, Quaternion to, float duration, EaseType easeType, TweenSpace space)
		{
			var transform = gameObject.transform;
			return space == TweenSpace.Local
				? rotateTo(new LocalRotationProvider(transform, to), Quaternion.Angle(transform.localRotation, to), duration, easeType)
				: RotateTo(transform, to, duration, easeType);
		}

		private static ISyncScenarioItem rotateTo(IValueProvider<float> provider, float angle, float duration, EaseType easeType)
		{
			return new FloatTween(provider, angle, duration, easeType, TweenType.Undefined, TweenEndValueType.To);
		}
	}
}
