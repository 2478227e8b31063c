/*
 * A wave that keeps a typed reference to its HelpWaveCondition, which is also given to the base
 * Wave, so the condition's booster collection can be read through Boosters.
 */
using Assets.Scripts.CommonImpl.Players.Boosters;
using Assets.Scripts.Scenes.Levels.Waves.Conditions.Help;
using Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies.WaveStrategies;

namespace Assets.Scripts.Scenes.Levels.Waves
{
    public class HelpWave : Wave
    {
        private readonly HelpWaveCondition _condition;
        public IBoostersCollection Boosters
        {
            get { return _condition.BoostersCollection; }
        }

        public HelpWave(WaveSpawnStrategyBase spawnStrategy, HelpWaveCondition condition, WaveView waveView)
            : base(spawnStrategy, condition, waveView)
        {
            _condition = condition;
        }
    }
}
