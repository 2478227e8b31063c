using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.Scripts.CommonImpl.Players;
using Assets.Scripts.Scenes.Levels.Waves;
using Assets.Scripts.Tracking;
using Carousel;
using UnityEngine;

namespace Assets.Scripts.Scenes.Levels
{
    /// <summary>
    /// The ring of planets, one per level (index = level), the level templates of the current
    /// game configuration and the motor that turns the current planet under the finger.
    /// </summary>
    public class LevelsController : PrefabSingleton<LevelsController, LevelsController.PrefabPath>
    {
        public class PrefabPath : IPrefabPath
        {
            public string GetPrefabPath() { return "Prefabs/Common/LevelsRoot"; }
        }

        public Planet[] Planets;
        public List<PlanetInfo> PlanetInfos;
        /// <summary>
        /// The ring's root; camera distances are given in its space.
        /// </summary>
        public GameObject Content;
        public InertialMotor InertialMotor;

        private Tracker _tracker;

        protected override void Init(GameObject root)
        {
        }

        /// <summary>
        /// The camera; the background follows its moves.
        /// </summary>
        public Tracker Tracker
        {
            get { return _tracker; }
            set
            {
                _tracker = value;
                _tracker.PointChangeApplyed += Singleton<Game>.Instance.GameController.BackgroundController.OnTrackingPointChanged;
            }
        }

        public List<LevelTemplate> Levels
        {
            get
            {
                var settings = SettingsSingleton<LevelSettings, LevelSettings.Path>.Instance.CurrentSettings;
                return settings == null ? null : settings.LevelTemplates;
            }
        }

        public Planet CurrentPlanet
        {
            get { return Planets[SharedPlayer.CurrentLevel]; }
        }

        public LevelTemplate CurrentLevelTemplate
        {
            get { return Levels[SharedPlayer.CurrentLevel]; }
        }

        public WaveTemplateBase CurrentWaveTemplate
        {
            get
            {
                return Singleton<Game>.Instance.GameMode == GameMode.Help
                    ? (WaveTemplateBase)CurrentLevelTemplate.HelpWaveTemplate
                    : CurrentLevelTemplate.InfinityWave;
            }
        }

        /// <summary>
        /// Wraps a level round the ring: with 3 levels, -1 gives 2 and 3 gives 0.
        /// </summary>
        public int RealLevel(int level)
        {
            var count = Levels.Count;
            return (level % count + count) % count;
        }

        public bool IsPlayableLevel(int level)
        {
            return level >= 0 && level < Levels.Count;
        }

        /// <summary>
        /// Moves the camera to the planet of the level, at speed world units per second, along the
        /// camera direction of the current scene.
        /// </summary>
        public Coroutine MoveToLevel(int level, float speed)
        {
            var direction = CreepSceneLoader.Instance.CurrentScene.CameraDirection;
            var point = Tracker.Value;
            point.Center = direction.Centers[level];
            point.Direction = direction.Directions[level];
            return this.WaitOperations(Tracker.Animate(point, (point.Center - Tracker.Value.Center).magnitude / speed));
        }

        /// <summary>
        /// The finger now turns the planet of the level.
        /// </summary>
        public void OnLevelChanged(int level)
        {
            InertialMotor.Moveable = Planets[level].Axis.GetComponent<Rotator>();
        }

        /// <summary>
        /// Shows or hides every planet but the current one.
        /// </summary>
        public void SetActiveOther(bool value)
        {
            for (int i = 0; i < Planets.Length; i++)
            {
                if (i != SharedPlayer.CurrentLevel)
                    Planets[i].gameObject.SetActive(value);
            }
        }
    }
}
