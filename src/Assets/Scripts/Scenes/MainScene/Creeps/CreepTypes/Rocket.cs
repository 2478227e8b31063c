/*
 * Drives a rocket that starts near the planet's creep catcher and flies outward. It runs a colour
 * countdown, then launches with a sound, reports a pass, and follows the base motion over the rest
 * of the path before releasing its slot. The rocket serves as its own colour provider for the
 * tweens, writing the View material colour. OnHitToCreep and OnPassDefence do nothing for it, and
 * its facing is computed from BigCreep's rotation.
 */
using Assets.ArgoFramework.Scripts.Core.Audio;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects.Base;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenValueProviders.Base;
using Assets.Scripts.Scenes.Levels;
using Assets.Scripts.Scenes.Levels.Waves.Conditions.Creeps;
using UnityEngine;
using ILogContext = ArgoFramework.ILogContext;
// ReSharper disable InconsistentNaming
// ReSharper disable AccessToStaticMemberViaDerivedType

namespace Assets.Scripts.Scenes.MainScene.Creeps.CreepTypes
{
    public class Rocket : CreepBase, ILogContext, IValueProvider<Color>
    {
        #region Fields

        public BoxCollider Collider;

        #endregion

        #region IValueProvider<Color> impl

        /// <summary>
        /// In slow-gadget mode, writes go to sharedMaterial, which Unity shares with every renderer
        /// using it. Otherwise Renderer.material gives this renderer its own copy.
        /// </summary>
        Color IValueProvider<Color>.Value
        {
            get
            {
                return Singleton<Game>.Instance.IsSlowGadget
                    ? View.sharedMaterial.color
                    : View.material.color;
            }
            set
            {
                if (Singleton<Game>.Instance.IsSlowGadget)
                    View.sharedMaterial.color = value;
                else
                    View.material.color = value;
            }
        }

        #endregion

        #region BaseOverrides

        public override void OnHitToCreep(CreepCatcher catcher)
        {
        }

        public override void OnPassDefence(CreepAdditonalDefence defence)
        {
        }

        public override void StartMotion(Vector3 moveVector, float duration, float cooldown)
        {
            // Negating the direction makes the rocket move away from the catcher.
            base.StartMotion(-moveVector, duration, cooldown);
        }

        public override void PrepareSpawn(Vector3 scale)
        {
            base.PrepareSpawn(scale);
            ((IValueProvider<Color>)this).Value = Color.white;
        }

        protected override ISyncScenarioItem GenerateMotionItem(Vector3 moveVector, float duration, float cooldown)
        {
            var rocketUtils = GetRocketUtils();
            // Example: duration 10, space part 0.8, earth part 0.15, cooldown 1, scale.y 0.5,
            // collider size.y 2 and |moveVector| 20. These give part1 = 8-1 = 7, part2 = 1, part3
            // = 10*0.5*2*2/20*0.85 = 0.85, and part4 the remaining 1.15.
            var part1Time = duration*rocketUtils.PathPartFromSpaceToDefence - cooldown*1;
            var part2Time = cooldown*1;
            var part3Time =
                duration*transform.lossyScale.y*Collider.size.y*2/moveVector.magnitude*(1-rocketUtils.PathPartFromEarthToDefence);
            var part4Time =
                duration -
                part1Time -
                part2Time -
                part3Time;
            // Steps run in order. First the colour goes red, yellow, then white, with part1/2
            // waits between. Next the sound plays together with an ExpoIn move over part2, which
            // stops short of the earth fraction by the collider's scaled top extent, then a linear
            // move of two scaled collider heights over part3. Then comes Passed(Pass), then the
            // base motion over the remaining 1 - earth part in part4, then ReleaseSlot.
            return new SyncScenario(
                new SyncScenario(
                    new ColorTween(this, Color.red, TweenEndValueType.To)
                    {TimeManager = Singleton<TimeManager>.Instance},
                    new TimeWaiterScenarioItem(part1Time/2, true, Singleton<TimeManager>.Instance), 
                    new ColorTween(this, Color.yellow, TweenEndValueType.To)
                    {TimeManager = Singleton<TimeManager>.Instance},
                    new TimeWaiterScenarioItem(part1Time/2, true, Singleton<TimeManager>.Instance), 
                    new ColorTween(this, Color.white, TweenEndValueType.To)),
                new CompositeItem(
                    new SyncScenario(
                        new ActionScenarioItem(() => UIAudioPlayer.Instance.PlaySound("RoketSuccess"))),
                    new SyncScenario(
                        new MoveTween(
                            this,
                            moveVector*(rocketUtils.PathPartFromEarthToDefence - transform.lossyScale.y*(Collider.center.y + Collider.size.y/2)),
                            part2Time, EaseType.ExpoIn)
                        {TimeManager = Singleton<TimeManager>.Instance},
                        new ActionScenarioItem(empty),
                        new MoveTween(
                            this,
                            moveVector*transform.lossyScale.y*Collider.size.y*2, part3Time,
                            EaseType.Linear)
                        {TimeManager = Singleton<TimeManager>.Instance})),
                new ActionScenarioItem(() => Passed(PassingType.Pass)),
                base.GenerateMotionItem(moveVector *(1-rocketUtils.PathPartFromEarthToDefence), part4Time, cooldown),
                new ActionScenarioItem(ReleaseSlot)
                );
        }

        private static void empty()
        {
			
        }
        

        /// <summary>
        /// Places the rocket at the catcher plus the BigCreep-rotated direction of the generated
        /// position, at a third of the planet view's scale magnitude. A scale of (3,3,3) gives
        /// about 5.2/3 ≈ 1.73 units. It returns the rotated full-length position.
        /// </summary>
        public override Vector3 MoveToStartPosition(float radius, int angleIndex)
        {
            var position = GeneratePosition(radius, angleIndex);
            transform.position =
                PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.CurrentPlanet.CreepCatcher
                    .transform.position +
                Singleton<Game>.Instance.GameController.BigCreep.transform.rotation*(position.normalized*PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.CurrentPlanet.View.transform.lossyScale.magnitude/3);
            Rotate(position);
            return Singleton<Game>.Instance.GameController.BigCreep.transform.rotation*position;
        }

        /// <summary>
        /// The root faces along BigCreep's forward with its up toward the rotated position, while
        /// View faces that position with BigCreep's forward as up.
        /// </summary>
        protected override void Rotate(Vector3 position)
        {
            // Так как траектория полета изменяется из-за вращения планет, 
            // придется вычислять направление вручную
            transform.LookAt(
                transform.position + Singleton<Game>.Instance.GameController.BigCreep.transform.forward,
                Singleton<Game>.Instance.GameController.BigCreep.transform.rotation*position);
            View.transform.LookAt(
                transform.position + Singleton<Game>.Instance.GameController.BigCreep.transform.rotation*position,
                Singleton<Game>.Instance.GameController.BigCreep.transform.forward);
        }

        #endregion
    }
}
