/*
 * Decides live on every timer tick. It advances the global count and each creep counter, then
 * gives the spawn to the first creep strategy in list order that CanSpawn allows, and stops. Later
 * strategies spawn only when earlier ones refuse. The first angle comes from the next configured
 * range, or from any angle when there are none. Extra creeps for SpawnCount above 1 go to random
 * ranges of the same parity as the first.
 */
using System;
using Assets.ArgoFramework.Scripts.Core.Collections;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.Scripts.Base.Angles;
using Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies.Templates;
using UnityEngine;

namespace Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies.WaveStrategies
{
	/// <summary>
	/// Рандомный
	/// </summary>
	[Serializable]
	public class RealTimeSpawnStrategy : WaveSpawnStrategyBase
	{
		private readonly FixatedCollection<int> _ranges;
		
		public RealTimeSpawnStrategy(SpawnStrategyTemplate template) : base(template)
		{
			// A null value means the template gave no ranges, and getFirstRandomAngle then calls
			// the overload without a range.
			_ranges = template.Ranges.Count == 0 ? null : new FixatedCollection<int>(template.Ranges);
		}

		protected override void Spawn()
		{
			GlobalCount += 1;

			//обновляем счетчики спавна стратегий
			foreach(CreepSpawnStrategy strategy in CreepSpawnStrategies)
			{
				strategy.IncrementCount();
				strategy.PrepareSpawnAny();
			}

			int spawnCount = SpawnCount;

			//Бежим по всем стратегиям
			foreach(CreepSpawnStrategy strategyTemplate in CreepSpawnStrategies)
			{
				//можно ли спавнить конкретную стратегию
				if(!strategyTemplate.CanSpawn(GlobalCount))
				{
					continue;
				}

				var strategy = Singleton<Game>.Instance.GameController.BigCreep.CurrentStrategy;
				int angleIndex = getFirstRandomAngle(strategy);
				// SetSpawed runs before FirstSpawn, so the counters already show the spawn.
				strategyTemplate.SetSpawed();
				strategyTemplate.FirstSpawn(Duration.CurrentValue, Cooldown.CurrentValue, angleIndex);
				spawnCount--;

				if(spawnCount > 0)
				{
					int rangeByIndex = strategy.DefencesGroupInfo.GetRangeByIndex(angleIndex);

					for(; spawnCount > 0; spawnCount--)
					{
						// The range keeps the first range's parity. For example, with RangesCount
						// 4 and a first range of 2, the result is 0 or 2.
						rangeByIndex = UnityEngine.Random.Range(0, strategy.RangesCount / 2) * 2
									   + rangeByIndex % 2;
						strategyTemplate.Spawn(Duration.CurrentValue, Cooldown.CurrentValue, strategy.GetRandomAngleIndex(rangeByIndex));
					}
				}

				// At most one creep strategy spawns per tick, even if several pass CanSpawn.
				return;
			}
		}

		private int getFirstRandomAngle(SelectAngleStrategy angleStrategy)
		{
			// Each call consumes the next range from the fixed collection.
			return _ranges == null ? angleStrategy.GetRandomAngleIndex() : angleStrategy.GetRandomAngleIndex(_ranges.GetNext());
		}

	}
}
