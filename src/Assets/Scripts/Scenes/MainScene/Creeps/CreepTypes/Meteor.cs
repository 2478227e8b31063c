/*
 * Drives a meteor creep. Each spawn takes the meteor mesh of the current level's planet. Unless
 * IsSlowGadget is set, the base motion is wrapped with a halo fade-in and a random spin of the
 * view. The fade goes through one provider that writes the same number to the renderer's
 * "_LerpValue" and to the Halo alpha. The Value property drives the HaloParent alpha. Accepted
 * hits on a defence are counted in the session statistics.
 */
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects.Base;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenValueProviders.Base;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenValueProviders.Renderers;
using Assets.Scripts.CommonImpl.Players;
using Assets.Scripts.CommonImpl.Players.Statistics;
using Assets.Scripts.Scenes.Levels;
using Assets.Scripts.Scenes.Levels.Waves.Conditions.Creeps;
using UnityEngine;

// ReSharper disable InconsistentNaming

namespace Assets.Scripts.Scenes.MainScene.Creeps.CreepTypes
{
    public class Meteor : CreepBase
    {
        public MeshFilter ViewMash;

        public UIWidget Halo;

        public UIWidget HaloParent;

        /// <summary>
        /// Stays null when IsSlowGadget was true in Awake. Every use is guarded by the same check,
        /// so the flag must not change after Awake.
        /// </summary>
        private IValueProvider<float> _haloValueProvider;

        /// <summary>
        /// The view's world rotation at Awake. Rotate applies it after the computed look rotation,
        /// so the model keeps its authored orientation within that frame.
        /// </summary>
        private Quaternion startViewRotation;

        #region Constructors

        protected override void Awake()
        {
            base.Awake();
            if (Singleton<Game>.Instance.IsSlowGadget)
            {
                HaloParent.gameObject.SetActive(false);
            }
            else
            {
                _haloValueProvider = new haloValueProvider(View, "_LerpValue", Halo);
                startViewRotation = View.transform.rotation;
            }
        }

        #endregion

        #region Base Overrides

        public override void PrepareSpawn(Vector3 scale)
        {
            base.PrepareSpawn(scale);
            ViewMash.sharedMesh =
                PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.PlanetInfos[
                    SharedPlayer.CurrentLevel].MetoritMesh;
            // Resets the halo to 0, so the glow starts off and the motion tween later raises it to
            // 1.
            if (!Singleton<Game>.Instance.IsSlowGadget)
                _haloValueProvider.Value = 0;
        }

        #region Motion

        protected override void Rotate(Vector3 position)
        {
            base.Rotate(position);
            // The view's forward follows the planet-to-tracker direction and its up points from
            // the planet centre toward this meteor.
            if (!Singleton<Game>.Instance.IsSlowGadget)
                View.transform.rotation =
                    Quaternion.LookRotation(
                        PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.Tracker.transform.position -
                        PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.CurrentPlanet.transform.position,
                        transform.position -
                            PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.CurrentPlanet.transform.position)*
                    startViewRotation;
        }

        /// <summary>
        /// The spin about forward is a random value in [-180, 180] multiplied by duration. With
        /// duration 4, a draw of 45 gives 180 degrees over the flight.
        /// </summary>
        protected override ISyncScenarioItem GenerateMotionItem(Vector3 moveVector, float duration, float cooldown)
        {
            if (Smash != null)
                Smash.transform.localPosition =
                    Smash.transform.TransformPoint(
                        PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.transform.position -
                        PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.CurrentPlanet.transform.position)*
                    0.1f;
            return Singleton<Game>.Instance.IsSlowGadget
                ? base.GenerateMotionItem(moveVector, duration, cooldown)
                : new CompositeItem(
                    base.GenerateMotionItem(moveVector, duration, cooldown),
                    new SyncScenario(
                        new TimeWaiterScenarioItem(duration/2, true, Singleton<TimeManager>.Instance),
                        new FloatTween(_haloValueProvider, 1, duration*GetRocketUtils().PathPartFromSpaceToDefence - duration/2,
                            EaseType.SineIn, TweenType.Undefined, TweenEndValueType.To)
                        {
                            TimeManager = Singleton<TimeManager>.Instance
                        }),
                    new RotationTween(View, Vector3.forward*UnityEngine.Random.Range(-180f, 180f)*duration, duration)
                    {
                        TimeManager = Singleton<TimeManager>.Instance
                    }
                    );
        }

        #endregion

        #region Events

        public override bool OnHitToDefence(CreepDefence defence, bool lockable = true)
        {
            if (!base.OnHitToDefence(defence, lockable))
                return false;
            // Only hits the base method accepts reach here, each adding one to MeteorsCount.
            Singleton<Game>.Instance.SessionStatistic.IncrementValue(SessionStatisticKey.MeteorsCount, 1);
            return true;
        }

        #endregion

        #endregion

        #region Properties

        public override float Value
        {
            get { return base.Value; }
            set
            {
                base.Value = value;
                // HaloParent's alpha follows Value even in slow-gadget mode, where HaloParent is
                // inactive.
                HaloParent.alpha = value;
            }
        }

        #endregion

        #region ValueProvider

        /// <summary>
        /// Renderer float provider that also copies each written value into a widget's alpha. Reads
        /// return only the renderer value.
        /// </summary>
        private class haloValueProvider : RendererFloatProvider
        {
            private readonly UIWidget halo;
            public haloValueProvider(object obj, string feldName, UIWidget halo)
                : base(obj, feldName)
            {
                this.halo = halo;
            }

            public override float Value
            {
                get { return base.Value; }
                set
                {
                    base.Value = value;
                    halo.alpha = value;
                }
            }
        }

        #endregion
    }
}
