/*
 * Runs the teaching parts one after another. Only the first part in the list is ever updated. In
 * Infinity mode, each template whose id is not yet recorded as done becomes a part, with its own
 * condition and RealTimeSpawnStrategy. UpdateCondition ticks the head part's condition. When that
 * condition reports Done, it saves the id, removes the part, and calls EndTeaching once the list
 * empties. UpdateSpawn drives only the head part's spawner. The wave works on its own
 * BoostersCollection copy of the player's boosters.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.Scripts.CommonImpl.Players.Boosters;
using Assets.Scripts.Scenes.Levels.Waves.Conditions.Teaching;
using Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies.WaveStrategies;

namespace Assets.Scripts.Scenes.Levels.Waves
{
	public class TeachingWave
	{
		private class teachingWavePart
		{
			public string Id;
			public TeachingWaveCondition Condition;
			public WaveSpawnStrategyBase SpawnStrategy;
		}

		private readonly List<teachingWavePart> _parts;
		private readonly BoostersCollection _boostersCollection;
		private TeachingWaveConditionView _view;

		public TeachingWave(IEnumerable<TeachingWaveTemplate> templates, TeachingWaveConditionView view)
		{
			_view = view;
			_boostersCollection = new BoostersCollection(false);
			_boostersCollection.Append((BoostersCollection)Singleton<Game>.Instance.Player.Boosters);

			_parts = new List<teachingWavePart>();

			// In other modes no parts are added, so IsDone is true from the start.
			if(Singleton<Game>.Instance.GameMode == GameMode.Infinity)
			{
				foreach(var template in templates)
				{
					if(!TeachingDoneIds.Instanse.Contains(template.Id))
					{
						_parts.Add(new teachingWavePart
						{
							Id = template.Id,
							Condition = new TeachingWaveCondition(template.WaveCondition, view, _boostersCollection),
							SpawnStrategy = new RealTimeSpawnStrategy(template.SpawnStrategy),
						});
					}
				}
			}

			_view.PrepareTeaching(IsDone());
		}

		public BoostersCollection BoostersCollection { get { return _boostersCollection; } }

		public void UpdateCondition(float deltaTime)
		{
			if(!IsDone())
			{
				_parts[0].Condition.Update(deltaTime);

				// The next part's spawner has a zero timer, so it spawns on its first UpdateSpawn.
				if(_parts[0].Condition.IsDone() == DoneType.Done)
				{
					TeachingDoneIds.Instanse.Add(_parts[0].Id);
					_parts.RemoveAt(0);
				}

				// This fires only when the last part is removed in this call. A wave that starts
				// out done never reaches it.
				if(IsDone())
				{
					_view.EndTeaching();
				}
			}
		}

		public void UpdateSpawn(float deltaTime)
		{
			if(!IsDone())
			{
				_parts[0].SpawnStrategy.Update(deltaTime);
			}
		}

		public bool IsDone()
		{
			return _parts.Count == 0;
		}
	}
}
