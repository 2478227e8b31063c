/*
 * Works like the local and rigidbody providers, but on the world-space transform.rotation.
 */
using Assets.ArgoFramework.Scripts.Core.Tween.TweenValueProviders.Base;
using ArgoFramework;
using UnityEngine;

namespace Assets.Scripts.CommonImpl.Tweens.Rotations 
{
	/// <summary>
	/// Value equals to a starting angle between rotations.
	/// </summary>
	public class RotationProvider : ILogContext, IValueProvider<float>
	{
		private readonly Transform _transform;
		private readonly Quaternion _needQuaternion;
		private readonly Quaternion _startQuaternion;
		
		public RotationProvider(Transform transform, Quaternion needQuaternion)
		{
			_transform = transform;
			_needQuaternion = needQuaternion;
			// The start is fixed here, so Value measures from the rotation at construction, not
			// from where a later tween begins.
			_startQuaternion = _transform.rotation;
		}
		
		public float Value
		{
			get { return Quaternion.Angle(_startQuaternion, _transform.rotation); }
			// For example, with start and target 60 degrees apart, setting 20 turns a third of the
			// way and setting 80 stops at the target.
			set { _transform.rotation = Quaternion.RotateTowards(_startQuaternion, _needQuaternion, value); }
		}
	}
}
