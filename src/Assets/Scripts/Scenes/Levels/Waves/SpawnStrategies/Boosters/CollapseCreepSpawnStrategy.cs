/*
 * Booster creep strategy whose action plays a fixed scenario around the big creep's current group.
 * The scenario locks spawning and the disposable defences, shows the group's additional part, and
 * multiplies the global time modifier by 5 for 0.8 s. It then restores the modifier, hides the
 * additional part and unlocks. The spawn modifiers are deferred to the next PrepareSpawnAny
 * because modifyOnSpawn is false.
 */
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.Scripts.CommonImpl;
using Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies.Templates;
using Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies.WaveStrategies;
using Assets.Scripts.Scenes.MainScene.Catching.Defences;
using Assets.Scripts.Scenes.MainScene.Creeps.CreepTypes;
using UnityEngine;

namespace Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies.Boosters
{
    public class CollapseCreepSpawnStrategy : BoosterCreepSpawnStrategyBase
    {
        private const float _COOL_DOWN_MODIFIER = 1.2f;
        private const float _HELP_COOL_DOWN_MODIFIER = 2f;
        private const int _COUNT_MODIFIER = 1;
        private const int _HELP_COUNT_MODIFIER = 1;
        private const float _TIME_MODIFIER = 5f;
        private const float _DURATION = 0.8f;
        /// <summary>
        /// Built once and replayed by each DoInternal, so the steps run in the listed order every
        /// time.
        /// </summary>
        private readonly SyncScenario _syncScenario;

        public CollapseCreepSpawnStrategy(CreepSpawnStrategyTemplate template, WaveSpawnStrategyBase waveSpawnStrategy) : base(template, waveSpawnStrategy, countModifier, coolDownModifier, false)
        {
            _syncScenario = new SyncScenario(
                new ActionScenarioItem(() =>
                {
                    @lock(true);
                }),
                new DynamicActionScenarioItem(() => Singleton<Game>.Instance.GameController.BigCreep.CurrentGroup.ShowAdditialal()), 
                new ActionScenarioItem(() =>
                {
                    // Example: a modifier of 1 becomes 5 here and is divided back to 1 after the
                    // wait; multiplying and dividing, rather than setting, keeps any other factor
                    // already applied.
                    Singleton<TimeManager>.Instance.TimeModifier *= _TIME_MODIFIER;
                }),
                new TimeWaiterScenarioItem(_DURATION, true), 
                new ActionScenarioItem(() =>
                {
                    Singleton<TimeManager>.Instance.TimeModifier /= _TIME_MODIFIER;
                }),
                new DynamicActionScenarioItem(() => Singleton<Game>.Instance.GameController.BigCreep.CurrentGroup.HideAdditialal()), 
                new ActionScenarioItem(() =>
                {
                    @lock(false);
                }));
            
        }

        /// <summary>
        /// Sets the same lock flag on the game controller's spawning, the bomb disposable defence
        /// and every disposable defence of the current group; it is called with true before the
        /// sped-up period and false after it.
        /// </summary>
        private static void @lock(bool locked)
        {
            Singleton<Game>.Instance.GameController.SpawnLocked = locked;
            Singleton<Game>.Instance.GameController.BigCreep.BombDisposableDefence.IsLocked = locked;
            foreach (CreepDisposableDefence creepDisposableDefence in Singleton<Game>.Instance.GameController.BigCreep.CurrentGroup.DisposableDefences)
            {
                creepDisposableDefence.IsLocked = locked;
            }
        }

        protected override void DoInternal(CreepBase creep)
        {
            _syncScenario.Play();
        }

        /// <summary>
        /// Help mode adds 1 creep and uses a 2x cooldown factor; other modes add 1 and use 1.2x.
        /// </summary>
        private static int countModifier
        {
            get
            {
                return Singleton<Game>.Instance.GameMode == GameMode.Help ? _HELP_COUNT_MODIFIER : _COUNT_MODIFIER;
            }
        }

        private static float coolDownModifier
        {
            get
            {
                return Singleton<Game>.Instance.GameMode == GameMode.Help ? _HELP_COOL_DOWN_MODIFIER : _COOL_DOWN_MODIFIER;
            }
        }
    }
}
