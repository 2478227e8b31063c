/*
 * A creep that tilts toward the planet's creep catcher and flies in two phases. Rotate stores a
 * tilt in _angle that GenerateMotionItem later reverses, so Rotate must run before the motion item
 * is built. A caught ship uses the base hit scenario; any other passing fades it out.
 */
using Assets.Scripts.Scenes.Levels;
using Assets.ArgoFramework.Scripts.Core.ConstantsContainers;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.ArgoFramework.Scripts.Core.Audio;
using Assets.Scripts.Scenes.Levels.Waves.Conditions.Creeps;
using Assets.Scripts.Scenes.MainScene.Catching.Defences;
using UnityEngine;

namespace Assets.Scripts.Scenes.MainScene.Creeps.CreepTypes
{
    public class SpaceShip : CreepBase
    {
        private const float _VIEW_ANGLE = 40f;
        [ChooseFromList(typeof(CreepsUISounds))]
        public string SpaceShipSuccessSound = "SpaceShipSuccess";

        private float _angle;

        protected override void Rotate(Vector3 position)
        {
            // Mathf.Sign returns 1 for zero and positive x, so x = -3 gives -40 degrees and x = 0
            // or above gives +40.
            _angle = _VIEW_ANGLE * Mathf.Sign(position.x);
            View.transform.localRotation = Quaternion.Euler(0, 0, _angle);
            // The catcher's forward axis serves as the up vector, negated when x is negative, so
            // up follows the spawn side.
            transform.LookAt(LevelsController.Instance.CurrentPlanet.CreepCatcher.transform.position, position.x < 0 ? -LevelsController.Instance.CurrentPlanet.CreepCatcher.transform.forward : LevelsController.Instance.CurrentPlanet.CreepCatcher.transform.forward);
        }

        protected override ISyncScenarioItem GenerateMotionItem(Vector3 moveVector, float duration, float cooldown)
        {
            var rocketUtils = GetRocketUtils();
            // Phase one moves the rigidbody linearly by the space-to-defence share of the move and
            // time. Then a composite plays the success sound, turns 90 degrees about Y, reverses
            // the tilt with -_angle, and eases a move of 1.4 times the earth-to-defence share,
            // over twice that share of the duration.
            return new SyncScenario(
                new MoveTween(Rigidbody, moveVector*rocketUtils.PathPartFromSpaceToDefence, duration*rocketUtils.PathPartFromSpaceToDefence, EaseType.Linear) { TimeManager = Singleton<TimeManager>.Instance },
                 
                new CompositeItem(
                    new ActionScenarioItem(
                        () => UIAudioPlayer.Instance.PlaySound(SpaceShipSuccessSound)),
                    new RotationTween(this, new Vector3(0, -90, 0), duration * rocketUtils.PathPartFromEarthToDefence*2, EaseType.QuadOut) { TimeManager = Singleton<TimeManager>.Instance },
                    new RotationTween(View, new Vector3(0, 0, -_angle), duration * rocketUtils.PathPartFromEarthToDefence*2, EaseType.QuadOut) { TimeManager = Singleton<TimeManager>.Instance },
                    new MoveTween(this, moveVector * rocketUtils.PathPartFromEarthToDefence*1.4f, duration * rocketUtils.PathPartFromEarthToDefence*2, EaseType.QuadOut) { TimeManager = Singleton<TimeManager>.Instance }
                    ) 
                );
        }

        protected override ISyncScenarioItem CreateHitScenario(bool isPausable, PassingType passingType)
        {
            ISyncScenarioItem hitScenario;
            if (passingType == PassingType.Catch)
            {
                var item = base.CreateHitScenario(isPausable, passingType);
                hitScenario = item;
            }
            else
            {
                // A non-catch passing waits 0.15 s, then fades alpha to 0 over 0.3 s.
                hitScenario = new SyncScenario(
                    new TimeWaiterScenarioItem(0.15f, true),
                    new AlphaTween(this, 0, 0.3f, EaseType.Linear));
            }
            return hitScenario;
        }
    }
}
