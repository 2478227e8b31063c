/*
 * Booster creep strategy whose action shows the big creep's bomb defence. It passes mode-dependent
 * count and cooldown modifiers to the base class, which applies them as soon as the creep first
 * spawns because modifyOnSpawn is true.
 */
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies.Templates;
using Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies.WaveStrategies;
using Assets.Scripts.Scenes.MainScene.Creeps.CreepTypes;

namespace Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies.Boosters
{
    public class BombCreepSpawnStrategy : BoosterCreepSpawnStrategyBase
    {
        private const float _COOL_DOWN_MODIFIER = 1.2f;
        private const float _HELP_COOL_DOWN_MODIFIER = 3f;
        private const int _COUNT_MODIFIER = 1;
        private const int _HELP_COUNT_MODIFIER = 1;

        public BombCreepSpawnStrategy(CreepSpawnStrategyTemplate template, WaveSpawnStrategyBase waveSpawnStrategy) : base(template, waveSpawnStrategy, countModifier, coolDownModifier, true)
        {
        }

        protected override void DoInternal(CreepBase creep)
        {
            // For OnPass boosters the bomb defence is shown at the passing creep's transform;
            // other action types pass null.
            Singleton<Game>.Instance.GameController.BigCreep.BombDefence.Show(Template.BoosterActionType != CreepBoosterActionType.OnPass ? null : creep.transform, false, false);
        }

        /// <summary>
        /// These properties are static because the base constructor call can read no instance
        /// members. The mode is read once at construction: Help mode adds 1 creep with a 3x
        /// cooldown factor, and other modes add 1 with 1.2x.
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
