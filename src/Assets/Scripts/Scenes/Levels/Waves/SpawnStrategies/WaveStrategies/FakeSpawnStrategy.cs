/*
 * A wave strategy whose timed Spawn does nothing. Creeps appear only when the overload is called:
 * it spawns one creep of the first strategy matching the type, at the given angle, without
 * changing any counters.
 */
using Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies.Templates;

namespace Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies.WaveStrategies
{
	public class FakeSpawnStrategy : WaveSpawnStrategyBase
	{
		public FakeSpawnStrategy(SpawnStrategyTemplate template)
			: base(template)
		{
		}

		protected override void Spawn()
		{
		}

		public void Spawn(CreepType creepType, int angleIndex, float duration, float cooldown)
		{
			var strategy = CreepSpawnStrategies.Find(x => x.Template.CreepType == creepType);
			if(strategy == null) return;

			strategy.FirstSpawn(duration, cooldown, angleIndex);
		}
	}
}
