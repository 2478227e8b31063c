/*
 * Booster creep strategy whose action shows the bomb defence and switches the big creep to another
 * defence group layout. The next layout is picked at random from a fixed table keyed by the
 * current group type. The spawn modifiers are applied at first spawn because modifyOnSpawn is
 * true.
 */
using System;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies.Templates;
using Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies.WaveStrategies;
using Assets.Scripts.Scenes.MainScene.Creeps.CreepTypes;
using Random = UnityEngine.Random;

namespace Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies.Boosters
{
    public class SetDefencesCreepSpawnStrategy : BoosterCreepSpawnStrategyBase
    {
        private const float _COOL_DOWN_MODIFIER = 1.2f;
        private const float _HELP_COOL_DOWN_MODIFIER = 3f;
        private const int _COUNT_MODIFIER = 1;
        private const int _HELP_COUNT_MODIFIER = 1;

        /// <summary>
        /// Maps each current layout to the layouts it may change to; TwoQuarters and FourEighth may
        /// also keep their own layout. A current layout missing from this table makes the lookup in
        /// selectType throw KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<DefencesGroupType, List<DefencesGroupType>> _availableTypes = new Dictionary<DefencesGroupType, List<DefencesGroupType>>
        {
            { DefencesGroupType.TwoQuarters , new List<DefencesGroupType> { DefencesGroupType.ThreeSixths, DefencesGroupType.TwoQuarters } },
            { DefencesGroupType.ThreeSixths , new List<DefencesGroupType> { DefencesGroupType.FourEighth, DefencesGroupType.TwoQuarters } },
            { DefencesGroupType.FourEighth , new List<DefencesGroupType> { DefencesGroupType.FourEighth, DefencesGroupType.ThreeSixths } },
        };

        /// <summary>
        /// Holds the latest selection; selectType writes it just before DoInternal applies it.
        /// </summary>
        private DefencesGroupType defencesGroup;

        public SetDefencesCreepSpawnStrategy(CreepSpawnStrategyTemplate template, WaveSpawnStrategyBase waveSpawnStrategy) : base(template, waveSpawnStrategy, countModifier, coolDownModifier, true)
        {
        }

        protected override void DoInternal(CreepBase creep)
        {
            selectType();
            // As in the bomb strategy, OnPass boosters anchor the defence at the creep's transform
            // and other action types pass null.
            Singleton<Game>.Instance.GameController.BigCreep.BombDefence.Show(Template.BoosterActionType != CreepBoosterActionType.OnPass ? null : creep.transform, false, false);
            Singleton<Game>.Instance.GameController.BigCreep.SetDefenceGroupType(defencesGroup);
        }

        /// <summary>
        /// Help mode adds 1 creep with a 3x cooldown factor; other modes add 1 with 1.2x.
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

        private void selectType()
        {
            var availableDefences = _availableTypes[Singleton<Game>.Instance.GameController.BigCreep.CurrentGroup.GroupType];
            // Random.Range with int arguments excludes the maximum, so the index runs from 0 to
            // Count-1 and each of the two entries has even odds.
            defencesGroup = availableDefences[Random.Range(0, availableDefences.Count)];
        }
    }
}
