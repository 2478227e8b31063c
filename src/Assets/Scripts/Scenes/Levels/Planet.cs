using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.Scripts.CommonImpl.Players.Statistics;
using Assets.Scripts.CommonImpl.Tweens.Rotations;
using UnityEngine;

namespace Assets.Scripts.Scenes.Levels
{
    /// <summary>
    /// One planet of the ring. Axis is the turning part: it spins about its up axis while rotating,
    /// and under the finger through its Rotator. ViewRenderer shows the locked material or the
    /// one for the stars won.
    /// </summary>
    public class Planet : MonoBehaviour
    {
        public CreepCatcher CreepCatcher;
        public Transform Axis;
        public Transform View;
        public Renderer ViewRenderer;
        public Material LockedMaterial;
        /// <summary>
        /// Index = stars won; a count past the end takes the last.
        /// </summary>
        public List<Material> StarsMaterials;
        /// <summary>
        /// Degrees per second.
        /// </summary>
        public float RotationSpeed = 10f;
        public float StartRotateDelay = 1f;

        private Quaternion _startRotation;
        private bool _rotating;
        private ISyncScenarioItem _rollback;

        private void Awake()
        {
            _startRotation = Axis.localRotation;
        }

        private void Update()
        {
            if (_rotating)
                Axis.Rotate(Vector3.up, RotationSpeed * Time.deltaTime, Space.Self);
        }

        public void StartRotate()
        {
            CancelInvoke();
            _rotating = true;
        }

        public void StopRotate()
        {
            CancelInvoke();
            _rotating = false;
        }

        public void DeferredStartRotate()
        {
            CancelInvoke();
            Invoke("StartRotate", StartRotateDelay);
        }

        /// <summary>
        /// Turns the axis back to its start rotation, at once for a duration of 0.
        /// </summary>
        public void RolbackToStartValue(float duration)
        {
            if (_rollback != null)
                _rollback.Stop();
            _rollback = null;
            if (duration <= 0)
                Axis.localRotation = _startRotation;
            else
                (_rollback = Axis.gameObject.RotateTo(_startRotation, duration, EaseType.Linear, TweenSpace.Local)).Play();
        }

        public void ValidateMaterial(int level)
        {
            if (Singleton<Game>.Instance.Player.IsSatisfy(level))
                ChangeStarsCount((int)Singleton<Game>.Instance.Player.LevelResults[level][LevelStatisticKey.StarsCount]);
            else
                ViewRenderer.sharedMaterial = LockedMaterial;
        }

        public void ChangeStarsCount(int stars)
        {
            ViewRenderer.sharedMaterial = StarsMaterials[Mathf.Min(stars, StarsMaterials.Count - 1)];
        }
    }
}
