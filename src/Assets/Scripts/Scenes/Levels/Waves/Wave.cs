/*
 * Abstract wave built from a spawn strategy, a completion condition and a view, all fixed in the
 * constructor. The per-frame updates, the completion check, creep-passing reports and condition
 * resets are all forwarded to the strategy or the condition. Subclasses reach the strategy and the
 * view through the protected properties.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;

using Assets.Scripts.Scenes.Levels.Waves.Conditions;
using Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies.WaveStrategies;
using Assets.Scripts.Scenes.MainScene.Creeps.CreepTypes;
using Assets.Scripts.Scenes.Levels.Waves.Conditions.Creeps;

namespace Assets.Scripts.Scenes.Levels.Waves
{
    [Serializable]
    public abstract class Wave
    {
        private readonly WaveSpawnStrategyBase _spawnStrategy;
        private readonly WaveCondition _condition;
        private readonly WaveView _waveView;

        protected Wave(
            WaveSpawnStrategyBase spawnStrategy
            , WaveCondition condition
            , WaveView waveView
            )
        {
            _spawnStrategy = spawnStrategy;
            _condition = condition;
            _waveView = waveView;
        }

        protected WaveSpawnStrategyBase SpawnStrategy{get { return _spawnStrategy; }}
        protected WaveView WaveView { get { return _waveView; } }

        /// <summary>
        /// Advances only the condition. Spawning is ticked on its own through UpdateSpawn, so a
        /// caller must call both each frame with the same delta.
        /// </summary>
        public virtual void UpdateCondition(float deltaTime)
        {
            _condition.Update(deltaTime);    
        }

        public virtual void UpdateSpawn(float deltaTime)
        {
            SpawnStrategy.Update(deltaTime);
        }

        public DoneType DoneType()
        {
            return _condition.IsDone();
        }

        /// <summary>
        /// Virtual, so a subclass can change how a passing creep is reported. The base result is
        /// whatever the condition returns for that creep and passing type.
        /// </summary>
        public virtual bool Passed(CreepBase creep, PassingType type)
        {
            return _condition.Passed(creep, type);
        }

        public void ResetConditions()
        {
            _condition.Reset();
        }
    }
}
