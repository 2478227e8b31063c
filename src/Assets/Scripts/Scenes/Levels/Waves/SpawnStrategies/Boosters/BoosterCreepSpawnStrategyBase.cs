/*
 * Shared logic for creeps that carry a booster. Each strategy allows one such creep at a time:
 * FirstSpawn marks it spawned and arms the action, and Release clears the flag. If the template
 * asks for acceleration, the wave spawn strategy's cooldown modifier is multiplied and its spawn
 * count raised, either at first spawn or at the next PrepareSpawnAny; Release undoes this. The
 * booster action runs at most once per spawn, on hit or on pass as the template says, and only if
 * that event succeeded.
 */
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.Scripts.CommonImpl.Players.Statistics;
using Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies.Templates;
using Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies.WaveStrategies;
using Assets.Scripts.Scenes.MainScene.Creeps.CreepTypes;

namespace Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies.Boosters
{
    public abstract class BoosterCreepSpawnStrategyBase : CreepSpawnStrategy
    {
        /// <summary>
        /// Set by FirstSpawn and cleared by Release; while it is set, CanSpawn refuses another
        /// booster creep.
        /// </summary>
        private bool _spawned;
        private readonly WaveSpawnStrategyBase _waveSpawnStrategy;
        private readonly int _countModifier;
        private readonly float _coolDownModifier;
        private readonly bool _modifyOnSpawn;
        /// <summary>
        /// True while FirstSpawn has deferred the spawn change and PrepareSpawnAny has not yet
        /// applied it.
        /// </summary>
        private bool _needChangeSpawn;

        protected abstract void DoInternal(CreepBase creep);
        private bool _done = true;

        protected BoosterCreepSpawnStrategyBase(CreepSpawnStrategyTemplate template, WaveSpawnStrategyBase waveSpawnStrategy, int countModifier, float coolDownModifier, bool modifyOnSpawn) : base(template)
        {
            _waveSpawnStrategy = waveSpawnStrategy;
            _countModifier = countModifier;
            _coolDownModifier = coolDownModifier;
            _modifyOnSpawn = modifyOnSpawn;
        }

        public override void PrepareSpawnAny()
        {
            base.PrepareSpawnAny();
            if (_needChangeSpawn)
            {
                changeSpawn();
            }
        }

        public override bool CanSpawn(int globalCount)
        {
            return base.CanSpawn(globalCount) && _spawned == false;
        }

        public override void FirstSpawn(float duration, float cooldown, int angle)
        {
            base.FirstSpawn(duration, cooldown, angle);
            _spawned = true;
            _done = false;
            if (_modifyOnSpawn)
            {
                changeSpawn();
            }
            else
            {
                _needChangeSpawn = true;
            }
        }

        /// <summary>
        /// Example: a cooldown modifier of 1.2 and a count modifier of 1 turn a wave modifier of
        /// 1.0 with 3 creeps into 1.2 with 4.
        /// </summary>
        private void changeSpawn()
        {
            if (Template.AccelerateBooster)
            {
                _waveSpawnStrategy.CoolDownModifier *= _coolDownModifier;
                _waveSpawnStrategy.SpawnCount += _countModifier;
            }
            _needChangeSpawn = false;
        }

        public override void OnHit(bool passed, CreepBase creep)
        {
            base.OnHit(passed, creep);
            if (Template.BoosterActionType == CreepBoosterActionType.OnHit)
            {
                @do(passed, creep);
            }
        }

        public override void OnPassed(bool passed, CreepBase creepBase)
        {
            base.OnPassed(passed, creepBase);
            if (Template.BoosterActionType == CreepBoosterActionType.OnPass)
            {
                @do(passed, creepBase);
            }
        }

        private void @do(bool success, CreepBase creep)
        {
            // The first hit or pass event uses up the action even if it failed, because _done is
            // set either way; a failed event never reaches DoInternal.
            if (success && _done == false)
            {
                
                Singleton<Game>.Instance.SessionStatistic.IncrementValue(SessionStatisticKey.CreepBoostersCount, 1);
                DoInternal(creep);
            }
            _done = true;
        }

        public override void Release(CreepBase creepBase)
        {
            base.Release(creepBase);
            // Read before _needChangeSpawn is cleared, because clearing it first would hide
            // whether changeSpawn already ran.
            var changeApplied = !_needChangeSpawn;
            _needChangeSpawn = false;
            _spawned = false;
            // Reverses changeSpawn only if it ran. A deferred booster released before
            // PrepareSpawnAny leaves the spawn settings untouched.
            if (changeApplied && Template.AccelerateBooster)
            {
                _waveSpawnStrategy.CoolDownModifier /= _coolDownModifier;
                _waveSpawnStrategy.SpawnCount -= _countModifier;
            }
        }
    }
}
