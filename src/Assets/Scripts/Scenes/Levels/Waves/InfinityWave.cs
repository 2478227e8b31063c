/*
 * A wave that awards stars per creep type. The constructor maps each star template to a
 * CreepCondition and binds it to the matching view slot in WaveView, hiding the unused slots. Each
 * creep passing while the game is started and not paused is forwarded to its type's condition. The
 * shown star count is the minimum across all tracked types, and it is only ever raised.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.Scripts.CommonImpl.Players.Boosters;
using Assets.Scripts.CommonImpl.Players.Statistics;
using Assets.Scripts.Scenes.Levels.Waves.Conditions;
using Assets.Scripts.Scenes.Levels.Waves.Conditions.Creeps;
using Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies.WaveStrategies;
using Assets.Scripts.Scenes.MainScene.Creeps.CreepTypes;
using UnityEngine;

namespace Assets.Scripts.Scenes.Levels.Waves
{
    [System.Serializable]
    public class InfinityWave : Wave
    {
        private readonly Dictionary<CreepType, CreepCondition> _creepConditions = new Dictionary<CreepType, CreepCondition>();

        public InfinityWave(WaveSpawnStrategyBase spawnStrategy, WaveCondition condition, List<CreepConditionTemplate> creepConditions, WaveView waveView) : base(spawnStrategy, condition, waveView)
        {
            initStars(creepConditions);
        }

        public override bool Passed(CreepBase creep, PassingType type)
        {
            var result = base.Passed(creep, type);
            if (Singleton<Game>.Instance.IsStartedAndNotPaused)
            {
                // Only creeps that the base wave accepted and whose type has a star condition
                // count toward stars.
                if (result && _creepConditions.ContainsKey(creep.Pool.CreepType))
                {
                    updateStars(creep);
                }
            }
            return result;
        }

        private void initStars(List<CreepConditionTemplate> creepConditions)
        {
            int i = 0;
            // i is kept after the first loop so that the second loop starts at the first unused
            // view slot.
            for (; i < creepConditions.Count; ++i)
            {
                var template = creepConditions[i];
                // Templates beyond the number of views get a CreepCondition with a null view.
                CreepConditionView view = null;
                if (i < WaveView.CreepConditionViews.Count)
                {
                    view = WaveView.CreepConditionViews[i];
                    view.gameObject.SetActive(true);
                }
                // Dictionary.Add throws if two templates share a CreepType.
                _creepConditions.Add(template.CreepType, new CreepCondition(template, view));
            }
            // Example: 2 templates and 3 views leave view 2 hidden.
            for (; i < WaveView.CreepConditionViews.Count; ++i)
            {
                WaveView.CreepConditionViews[i].gameObject.SetActive(false);
            }
            foreach (var starsCollection in WaveView.StarsCollections)
            {
                starsCollection.gameObject.SetActive(true);
            }
        }

        private void updateStars(CreepBase creep)
        {
            _creepConditions[creep.Pool.CreepType].Passed();
            // Example: conditions at 2 and 1 stars give 1, so stars rise only when the weakest
            // creep type improves.
            int minStarsCount = int.MaxValue;
            foreach (var pair in _creepConditions)
            {
                minStarsCount = Mathf.Min(minStarsCount, pair.Value.StarsCount());
            }
            // The stored count only increases, so a lower minimum never takes stars away.
            if (minStarsCount > Singleton<Game>.Instance.CurrentStarsCount)
            {
                Singleton<Game>.Instance.CurrentStarsCount = minStarsCount;
                WaveView.UpdateStars();
            }
        }
    }
}
