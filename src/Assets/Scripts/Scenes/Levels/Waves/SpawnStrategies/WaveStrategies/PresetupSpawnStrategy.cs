/*
 * Plans a whole angle pattern of spawns in advance, then plays one planned entry per timer tick.
 * When the queue runs out, recreateInfo returns the entries to a pool and switches the shared
 * angle strategy to the next complexity. For each part of the new pattern, it advances the global
 * count and every creep counter, and queues each strategy that CanSpawn allows, with a random
 * angle. Non-Meteor entries are then pinned to the pattern's special parts. Spawn plays the entry
 * and, when SpawnCount exceeds 1, adds copies in ranges of the same parity.
 */
using System;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Collections;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.Scripts.Base.Angles;
using Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies.Templates;
using UnityEngine;

namespace Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies.WaveStrategies
{
	public class PresetupInfo
	{
		public int AngleIndex;
		public CreepSpawnStrategy Strategy;
	}

	/// <summary>
	/// The base receives 1, and Generate then fills the pool to the requested size.
	/// </summary>
	public class PresetupInfoPool : ObjectPool<PresetupInfo>
	{
		private PresetupInfoPool()
			: base(1)
		{
		}

		public static PresetupInfoPool Generate(int size)
		{
			var pool = new PresetupInfoPool();
			pool.GenerateSlots(size);
			return pool;
		}

		protected override PresetupInfo createSlot()
		{
			return new PresetupInfo();
		}
	}

	/// <summary>
	/// Комбо
	/// </summary>
	[Serializable]
	public class PresetupSpawnStrategy : WaveSpawnStrategyBase
	{
		/// <summary>
		/// This is both the pool's starting size and the queue's starting capacity.
		/// </summary>
		private const int _BUFFER_CAPACITY = 100;
		private const CreepType _SIMPLE_CREEP_TYPE = CreepType.Meteor;
		private readonly FixatedCollection<int> _complexities;

		private int _current;
		private readonly PresetupInfoPool _pool = PresetupInfoPool.Generate(_BUFFER_CAPACITY);
		private readonly List<PresetupInfo> _spawns = new List<PresetupInfo>(_BUFFER_CAPACITY);

		public PresetupSpawnStrategy(SpawnStrategyTemplate template)
			: base(template)
		{
			_complexities = new FixatedCollection<int>(template.Complexities);
		}

		/// <summary>
		/// At the start both _current and _spawns.Count are 0, so the first call builds the queue.
		/// </summary>
		protected override void Spawn()
		{
			//Если всё проспавнили
			if(_current == _spawns.Count)
			{
				//Генерим новый порядок спавнов
				recreateInfo();
			}

			//Обновляем счетчик спавна для стратегий для поддержки комплексностей
			foreach(CreepSpawnStrategy strategy in CreepSpawnStrategies)
			{
				strategy.PrepareSpawnAny();
			}

			int spawnCount = SpawnCount;

			var presetupInfo = _spawns[_current];
			presetupInfo.Strategy.FirstSpawn(Duration.CurrentValue, Cooldown.CurrentValue, presetupInfo.AngleIndex);
			// One spawn is used up by the planned entry. Any remaining ones are extra copies of
			// the same creep type.
			spawnCount--;

			if(spawnCount > 0)
			{
				var strategy = Singleton<Game>.Instance.GameController.BigCreep.CurrentStrategy;
				int rangeByIndex = strategy.DefencesGroupInfo.GetRangeByIndex(presetupInfo.AngleIndex);
				for(; spawnCount > 0; spawnCount--)
				{
					// This keeps the parity of the first range. With RangesCount 6 and a first
					// range of 3, Random.Range(0, 3) times 2 gives 0, 2 or 4, and adding 1 gives
					// 1, 3 or 5.
					rangeByIndex = UnityEngine.Random.Range(0, strategy.RangesCount / 2) * 2
								   + rangeByIndex % 2;
					presetupInfo.Strategy.Spawn(Duration.CurrentValue, Cooldown.CurrentValue, strategy.GetRandomAngleIndex(rangeByIndex));
				}
			}

			// Advancing only after a spawn means the next call plays the next entry or rebuilds
			// the queue.
			_current++;
		}

		private void recreateInfo()
		{
			foreach(PresetupInfo presetupInfo in _spawns)
			{
				_pool.ReleaseSlot(presetupInfo);
			}
			// The angle strategy is read again after the switch, and its current pattern defines
			// how many parts are planned.
			_spawns.Clear();

			_current = 0;

			var angleStrategy = Singleton<Game>.Instance.GameController.BigCreep.CurrentStrategy;

			angleStrategy.ChangeStrategy(_complexities.GetNext());

			//пока полностью текущий паттерн не отработаем
			for(int i = 0; i < angleStrategy.CurrentStrategy.Parts.Count; i++)
			{
				// The global count rises once per pattern part, not per tick, so StartFrom counts
				// planned parts.
				GlobalCount += 1;

				//обновляем счетчики спавна стратегий
				foreach(CreepSpawnStrategy strategy in CreepSpawnStrategies)
				{
					strategy.IncrementCount();
				}

				//Бежим по всем стратегиям
				foreach(CreepSpawnStrategy strategyTemplate in CreepSpawnStrategies)
				{
					//можно ли спавнить конкретную стратегию
					if(!strategyTemplate.CanSpawn(GlobalCount))
					{
						continue;
					}
					var presetupInfo = _pool.TakeSlot();
					presetupInfo.Strategy = strategyTemplate;
					presetupInfo.AngleIndex = Singleton<Game>.Instance.GameController.BigCreep.CurrentStrategy.GetRandomAngleIndex();
					// The strategy is marked spawned when the entry is queued, so CanSpawn on
					// later parts already sees it.
					strategyTemplate.SetSpawed();

					_spawns.Add(presetupInfo);
				}
			}

			// Each non-Meteor entry in turn takes the angle of the next special part, while special parts are left.
			int k = 0;
			for(int i = 0; i < _spawns.Count; i++)
			{
				if(_spawns[i].Strategy.Template.CreepType == _SIMPLE_CREEP_TYPE)
				{
					continue;
				}

				if(k >= angleStrategy.CurrentStrategy.SpecPartIndicies.Count)
				{
					break;
				}

				int part = angleStrategy.CurrentStrategy.Parts[angleStrategy.CurrentStrategy.SpecPartIndicies[k]];
				// A negative part keeps the random angle chosen earlier, but it still uses up one
				// special part.
				if(part >= 0)
				{
					_spawns[i].AngleIndex = AnglesHelper.RealAngelIndex(part);
				}
				k++;
			}
		}
	}
}
