/*
 * Keeps the per-creep counters that decide on which tick a creep of one template may spawn, and
 * spawns it from the creep pools. A wave strategy calls IncrementCount once per tick, then
 * CanSpawn with the wave's global count, then SetSpawed when it commits to a spawn. FirstSpawn or
 * Spawn then takes a pooled creep. The virtual hooks do nothing here and are overridden by booster
 * strategies.
 */
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies.Templates;
using Assets.Scripts.Scenes.MainScene.Creeps.CreepTypes;
using UnityEngine;

namespace Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies
{
	public class CreepSpawnStrategy
	{
		private readonly CreepSpawnStrategyTemplate _template;
		private int _count;
		private int _spawnedCount;
		private bool _spawned;
		private bool _firstStarted;

		public CreepSpawnStrategy(CreepSpawnStrategyTemplate template)
		{
			_template = template;

			_count = 0;
			_spawnedCount = 0;
		}

		public CreepSpawnStrategyTemplate Template { get { return _template; } }

		public virtual void PrepareSpawnAny()
		{
		}

		/// <summary>
		/// Once _count passes Max, the window restarts and the one-spawn-per-window block set by
		/// SetSpawed is lifted. For example, with Max 3 the count runs 1, 2, 3 and is then reset on
		/// the fourth call.
		/// </summary>
		public virtual void IncrementCount()
		{
			_count++;
			if(_count > Template.Max)
			{
				_spawned = false;
				_count = 0;
			}
		}

		/// <summary>
		/// Before the first spawn of a template with StartFrom above 0, the Min and block checks
		/// are skipped and the last clause returns true, so it spawns as soon as globalCount
		/// reaches StartFrom. After that, the chance rises linearly from Min to Max. With Min 2,
		/// Max 6 and _count 4, the ratio is 0.5, so about half of the calls pass.
		/// </summary>
		public virtual bool CanSpawn(int globalCount)
		{
			if(globalCount < Template.StartFrom
			   || (Template.Count > 0
				   && _spawnedCount >= Template.Count))
			{
				return false;
			}

			if(Template.StartFrom == 0 || _firstStarted)
			{
				if(_count < Template.Min || (_spawned && Template.Max > 0))
				{
					return false;
				}
			}


			return _count >= Template.Max
			       || !(Random.Range(0f, 1f) >
			           (float)(_count - Template.Min) / (Template.Max - Template.Min)) || (Template.StartFrom != 0 && !_firstStarted);
		}

		public void SetSpawed()
		{
			// The first spawn only restarts the count, and it does not set the block.
			if(!_firstStarted)
			{
				_firstStarted = true;
				_count = 0;
			}
			else
			{
				_spawned = true;
			}

			_spawnedCount++;
		}

		public virtual void FirstSpawn(float duration, float cooldown, int angle)
		{
			Spawn(duration, cooldown, angle);
		}

		public void Spawn(float duration, float cooldown, int angle)
		{
			var creep = Singleton<Game>.Instance.GameController.SpawnController.PoolsDic[Template.CreepType].TakeSlot();
			creep.SpawnStrategy = this;
			// The vector returned by MoveToStartPosition is negated and passed to StartMotion as
			// the creep's motion.
			creep.StartMotion(-creep.MoveToStartPosition(creep.Pool.Radius, angle), duration, cooldown);
		}

		public virtual void OnHit(bool passed, CreepBase creep)
		{
		}

		public virtual void OnPassed(bool passed, CreepBase creep)
		{
		}

		public virtual void Release(CreepBase creepBase)
		{
		}
	}
}
