/*
 * A wave condition with a life counter that starts at 1 and is capped at 99. A creep carrying a
 * booster counts as passed only on PassingType.Pass. Any other creep passes when the passing type
 * matches its template, and otherwise costs one life. The wave is done once lives reach zero or
 * below, and Reset restores a single life.
 */
using Assets.Scripts.Scenes.Levels.Waves.Conditions.Creeps;
using Assets.Scripts.Scenes.MainScene.Creeps.CreepTypes;
using UnityEngine;

namespace Assets.Scripts.Scenes.Levels.Waves.Conditions.Inifity
{
	public class InfinityWaveCondition: WaveCondition
	{
		private const int _MAX_LIVES_COUNT = 99;

		#region private properties

		private int _livesCount;

		#endregion

		public InfinityWaveCondition()
		{
			Reset();
		}

		#region methods

		public override bool Passed(CreepBase creep, PassingType type)
		{
			if (creep.SpawnStrategy.Template.BoosterType != SpawnStrategies.Boosters.CreepBoosterType.Undefined)
			{
				return type == PassingType.Pass;
			}

			if (creep.SpawnStrategy.Template.PassingType == type)
			{
				return true;
			}

			setLivesCount(_livesCount - 1);
			return false;
		}

		public override void Update(float deltaTime)
		{
	
		}

		public override DoneType IsDone()
		{
			return _livesCount > 0 ? DoneType.NotDone : DoneType.Done;
		}

		public override void Reset()
		{
			setLivesCount(1);
		}

		private void setLivesCount(int count)
		{
			_livesCount = Mathf.Min(count, _MAX_LIVES_COUNT);
		}
		#endregion
	}
}
