/*
 * Moves this creep in two phases. First a rigidbody move covers PathPartFromSpaceToDefence of the
 * path. Then a landing phase turns the view toward a rotation set by AngleIndex while the creep
 * moves 10% past the earth fraction with QuadOut easing. The turn is a float tween over
 * rotationProvider, whose value is the number of degrees already turned from the start rotation
 * toward the target.
 */
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects.Base;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenValueProviders.Base;
using Assets.Scripts.Base.Angles;
using Assets.Scripts.Scenes.Levels;
using UnityEngine;
using ILogContext = ArgoFramework.ILogContext;

// ReSharper disable InconsistentNaming

namespace Assets.Scripts.Scenes.MainScene.Creeps.CreepTypes
{
    public class NLO : CreepBase
    {
        #region Constants

        /// <summary>
        /// Largest random roll, in degrees, that Rotate adds in either direction.
        /// </summary>
        private const float _MAX_RANDOM_ANGLE = 10;

        #endregion

        #region Fields

        private Quaternion _startLocalRotation;

        #endregion

        #region Constructors

        protected override void Awake()
        {
            base.Awake();
            _startLocalRotation = View.transform.localRotation;
        }

        #endregion

        #region BaseOverrides

        #region Motion

        protected override void Rotate(Vector3 position)
        {
            base.Rotate(position);
            // Faces the view along the tracker's forward with world up. It then reapplies the
            // authored local rotation and adds a random roll of up to 10 degrees.
            View.transform.LookAt(View.transform.position + PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.Tracker.transform.forward, Vector3.up);
            View.transform.localRotation *= _startLocalRotation;
            View.transform.Rotate(View.transform.forward, UnityEngine.Random.Range(-_MAX_RANDOM_ANGLE, _MAX_RANDOM_ANGLE));
        }

        protected override ISyncScenarioItem GenerateMotionItem(Vector3 moveVector, float duration, float cooldown)
        {
            var utils = GetRocketUtils();
            // Example: duration 10, space part 0.8 and earth part 0.15 give an 8 s move over 80%
            // of moveVector. Then comes a 10*0.15*2 = 3 s landing covering 0.15*1.10 = 16.5% while
            // turning.
            return new SyncScenario(
                new MoveTween(Rigidbody, moveVector*utils.PathPartFromSpaceToDefence, duration*utils.PathPartFromSpaceToDefence)
                {
                    TimeManager = Singleton<TimeManager>.Instance
                },
                new ActionScenarioItem(() => { }),
                new CompositeItem(
                    rotateToLanding(duration*utils.PathPartFromEarthToDefence*2, EaseType.QuadOut),
                    new MoveTween(this, moveVector * utils.PathPartFromEarthToDefence * 1.10f, duration * utils.PathPartFromEarthToDefence * 2, EaseType.QuadOut)
                    {
                        TimeManager = Singleton<TimeManager>.Instance
                    }
                    )
                );
        }

        private ISyncScenarioItem rotateToLanding(float duration, EaseType easeType)
        {
            // The target is the tracker's rotation times a rotation whose forward is Z and whose
            // up is the X axis turned by the angle for AngleIndex.
            var targetRotation =
                PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.Tracker.transform.rotation *
                Quaternion.LookRotation(
                    Vector3.forward,
                    Quaternion.Euler(0, 0, AnglesHelper.GetAngleByIndex(AngleIndex)) * Vector3.right);
            // The provider's start rotation and the angle to reach are both read here, when the
            // scenario is built, not when the landing step starts.
            return new FloatTween(new rotationProvider(View.transform, targetRotation), Quaternion.Angle(View.transform.rotation, targetRotation), duration, easeType)
            {
                TimeManager = Singleton<TimeManager>.Instance
            };
        }

        #endregion

        #region ValueProvider

        /// <summary>
        /// Reading gives the degrees turned from the captured start. Writing places the transform
        /// that many degrees toward the target, and RotateTowards clamps, so the full angle lands
        /// exactly on it.
        /// </summary>
        private class rotationProvider : ILogContext, IValueProvider<float>
        {
            private readonly Transform _transform;
            private readonly Quaternion _needQuaternion;
            private readonly Quaternion _startQuaternion;

            public rotationProvider(Transform transform, Quaternion needQuaternion)
            {
                _transform = transform;
                _needQuaternion = needQuaternion;
                _startQuaternion = transform.rotation;
            }


            public float Value
            {
                get { return Quaternion.Angle(_transform.rotation, _startQuaternion); }
                set
                {
                    _transform.rotation = Quaternion.RotateTowards( _startQuaternion,_needQuaternion, value);
                }
            }
        }

        #endregion
        #endregion
    }
}
