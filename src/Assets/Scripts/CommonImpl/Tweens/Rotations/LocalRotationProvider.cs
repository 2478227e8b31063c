/*
 * Exposes a transform's local rotation as one float for tweens: the value is the number of degrees
 * turned from the rotation read at construction toward a target.
 */
using Assets.ArgoFramework.Scripts.Core.Tween.TweenValueProviders.Base;
using ArgoFramework;
using UnityEngine;

namespace Assets.Scripts.CommonImpl.Tweens.Rotations 
{
	public class LocalRotationProvider : ILogContext, IValueProvider<float>
	{
		private readonly Transform _transform;
		private readonly Quaternion _needQuaternion;
		private readonly Quaternion _startQuaternion;
		
		public LocalRotationProvider(Transform transform, Quaternion needQuaternion)
		{
			_transform = transform;
			_needQuaternion = needQuaternion;
			_startQuaternion = _transform.localRotation;
		}
		
		public float Value
		{
			get { return Quaternion.Angle(_startQuaternion, _transform.localRotation); }
			// RotateTowards stops at the target, so with a 90 degree gap, 30 turns a third of the
			// way and 120 lands on the target, read back as 90.
			set { _transform.localRotation = Quaternion.RotateTowards(_startQuaternion, _needQuaternion, value); }
		}
	}
}
