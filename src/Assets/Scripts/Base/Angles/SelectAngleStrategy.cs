using System.Collections.Generic;
using Assets.Scripts.Scenes.MainScene.Creeps;
using UnityEngine;

namespace Assets.Scripts.Base.Angles
{
	/// <summary>
	/// Picks spawn angles for the current defence layout: the parts of the current pattern in
	/// turn, and free angles (not blocked by the layout) where a part is -1 or a range is asked.
	/// </summary>
	public class SelectAngleStrategy
	{
		private SelectAngleStrategyTemplate _template;
		private int _part;
		private readonly List<int> _free = new List<int>();

		public AngleStrategy CurrentStrategy { get; private set; }
		public DefencesGroupInfo DefencesGroupInfo { get; private set; }

		public int RangesCount
		{
			get { return DefencesGroupInfo.RangesCount; }
		}

		public void Init(SelectAngleStrategyTemplate template)
		{
			_template = template;
			DefencesGroupInfo = AnglesHelper.DefencesGroupInfos[template.DefencesGroupType];
			ChangeStrategy(-1);
		}

		/// <summary>
		/// A negative complexity picks a random pattern; a larger one than there are patterns takes
		/// the last.
		/// </summary>
		public void ChangeStrategy(int complexity)
		{
			var strategies = _template.Strategies;
			CurrentStrategy = complexity < 0
				? strategies[Random.Range(0, strategies.Count)]
				: strategies[Mathf.Min(complexity, strategies.Count - 1)];
			_part = 0;
		}

		/// <summary>
		/// The next part of the pattern, from the start again after the last one.
		/// </summary>
		public int GetRandomAngleIndex()
		{
			var parts = CurrentStrategy.Parts;
			var index = parts.Count == 0 ? -1 : parts[_part++ % parts.Count];
			return index >= 0 ? AnglesHelper.RealAngelIndex(index) : getFree(-1);
		}

		public int GetRandomAngleIndex(int range)
		{
			return getFree(range);
		}

		/// <summary>
		/// A random angle not blocked by the layout, inside the range unless it is negative.
		/// </summary>
		private int getFree(int range)
		{
			_free.Clear();
			for (int i = 0; i < AnglesHelper.ANGLES_COUNT; i++)
			{
				if (!DefencesGroupInfo.NotAwailableAngles.Contains(i) && (range < 0 || DefencesGroupInfo.GetRangeByIndex(i) == range))
					_free.Add(i);
			}
			return _free.Count == 0 ? Random.Range(0, AnglesHelper.ANGLES_COUNT) : _free[Random.Range(0, _free.Count)];
		}
	}
}
