/*
 * Tweens a rigidbody's rotation through one float: the value is degrees from the rotation read at
 * construction toward the target, set through Rigidbody.rotation rather than the transform.
 */
using Assets.ArgoFramework.Scripts.Core.Tween.TweenValueProviders.Base;
using ArgoFramework;
using UnityEngine;

namespace Assets.Scripts.CommonImpl.Tweens.Rotations 
{
	public class RigidbodyRotationProvider : ILogContext, IValueProvider<float>
	{
		private readonly Rigidbody _rigidbody;
		private readonly Quaternion _needQuaternion;
		private readonly Quaternion _startQuaternion;
		
		public RigidbodyRotationProvider(Rigidbody rigidbody, Quaternion needQuaternion)
		{
			_rigidbody = rigidbody;
			_needQuaternion = needQuaternion;
			_startQuaternion = _rigidbody.rotation;
		}
		
		public float Value
		{
			get { return Quaternion.Angle(_startQuaternion, _rigidbody.rotation); }
			// Values larger than the angle between start and target leave the body at the target.
			set { _rigidbody.rotation = Quaternion.RotateTowards(_startQuaternion, _needQuaternion, value); }
		}
	}
}
