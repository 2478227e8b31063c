/*
 * Shared base for wave strategies. Update counts down a timer and, when it runs out, calls the
 * subclass Spawn. It then steps the Cooldown and Duration curves and reloads the timer as Cooldown
 * divided by CoolDownModifier. The constructor builds one creep strategy per template in template
 * order, choosing the booster subclass by BoosterType. Those subclasses receive this wave so they
 * can reach it.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies.Boosters;
using Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies.Templates;

namespace Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies.WaveStrategies
{
	[Serializable]
	public abstract class WaveSpawnStrategyBase
	{
		protected readonly List<CreepSpawnStrategy> CreepSpawnStrategies;
		protected readonly ChangableField Cooldown = new ChangableField();
		protected readonly ChangableField Duration = new ChangableField();

		private float _currentSpawnCooldown;

		protected WaveSpawnStrategyBase(SpawnStrategyTemplate template)
		{
			CoolDownModifier = 1f;
			SpawnCount = 1;
			Cooldown.Init(template.Cooldown);
			Duration.Init(template.Duration);
			
			// A zero timer makes the first Update spawn at once.
			_currentSpawnCooldown = 0f;
			CreepSpawnStrategies = new List<CreepSpawnStrategy>(template.CreepSpawnStrategies.Count);
			foreach(var c in template.CreepSpawnStrategies)
			{
				CreepSpawnStrategy strategy;
				switch(c.BoosterType)
				{
					case CreepBoosterType.Bomb:
						strategy = new BombCreepSpawnStrategy(c, this);
						break;
					case CreepBoosterType.Collapse:
						strategy = new CollapseCreepSpawnStrategy(c, this);
						break;
					case CreepBoosterType.SetDefences:
						strategy = new SetDefencesCreepSpawnStrategy(c, this);
						break;
					default:
						strategy = new CreepSpawnStrategy(c);
						break;
				}

				CreepSpawnStrategies.Add(strategy);
			}

			GlobalCount = 0;
		}

		/// <summary>
		/// This divides the cooldown. For example, a cooldown of 2 with a modifier of 0.5 waits 4
		/// seconds.
		/// </summary>
		public float CoolDownModifier { get; set; }
		/// <summary>
		/// The number of creeps placed per tick: 1 planned creep plus SpawnCount minus 1 extra
		/// ones.
		/// </summary>
		public int SpawnCount { get; set; }

		protected int GlobalCount { get; set; }

		public void Update(float deltaTime)
		{
			_currentSpawnCooldown -= deltaTime;
			if(_currentSpawnCooldown > 0f)
			{
				return;
			}

			Spawn();

			// The curves step by a fixed 1 per spawn, not by elapsed time.
			Cooldown.UpdateCurrentValue(1f);
			Duration.UpdateCurrentValue(1f);

			// The timer is set, not added to, so any time past zero is dropped. For example, at
			// -0.3 with a cooldown of 2, the next spawn comes 2 seconds later.
			_currentSpawnCooldown = Cooldown.CurrentValue / CoolDownModifier;
		}

		protected abstract void Spawn();
	}
}
