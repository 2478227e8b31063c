/*
 * Runs a teaching wave. Texts are kept in a stack with the earliest on top, and Update shows the
 * next one once elapsed time passes its Time. The constructor also raises the shared boosters
 * collection entry for each text that names a booster. Creeps always pass, the wave is done when
 * elapsed time reaches the template's Time, and Reset is not supported.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Events;
using Assets.ArgoFramework.Scripts.Core.Events.Impl.GlobalEvents;
using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.Scripts.CommonImpl;
using Assets.Scripts.CommonImpl.Players.Boosters;
using Assets.Scripts.Scenes.Levels.Waves.Conditions.Creeps;
using Assets.Scripts.Scenes.Levels.Waves.Conditions.Teaching.Events;
using Assets.Scripts.Scenes.MainScene.Creeps.CreepTypes;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Assets.Scripts.Scenes.Levels.Waves.Conditions.Teaching
{
	public class TeachingWaveCondition: WaveCondition
	{
		#region private properties

		private readonly TeachingWaveConditionTemplate _template;
		private readonly TeachingWaveConditionView _view;
		private readonly Stack<TeachingText> _texts;
		private float _time;

		#endregion

		public TeachingWaveCondition(TeachingWaveConditionTemplate template, TeachingWaveConditionView view, BoostersCollection boostersCollection)
		{
			_template = template;
			_view = view;
			_time = 0;
			
			// Инициализируем очередь с текстом
			var texts = new List<TeachingText>(_template.Texts);
			texts.Sort((a, b) => reverseComparison(a, b));
			_texts = new Stack<TeachingText>(texts);

			// Задаем бустеры
			foreach (TeachingText t in texts)
			{
			    // Each naming text adds one, so two texts with the same booster raise that entry
			    // by two; Undefined texts add nothing.
			    if (t.BoosterType != BoosterType.Undefined)
				{
					boostersCollection[t.BoosterType]++;
				}
			}
		}

		#region methods

		public override bool Passed(CreepBase creep, PassingType type)
		{
			return true;
		}

		public override void Update(float delaTime)
		{
			_time += delaTime;
			
			// Only one text is shown per frame, and only once elapsed time is strictly greater
			// than its Time, so a text at 0 appears on the first frame with a positive delta.
			if (_texts.Count > 0 && _texts.Peek().Time < _time)
			{
				_view.SetText(_texts.Pop());
			}
		}

		public override DoneType IsDone()
		{
			return _time < _template.Time ? DoneType.NotDone : DoneType.Done;
		}

		public override void Reset()
		{
			throw new System.NotSupportedException();
		}

		private static int reverseComparison<T>(T a, T b) where T : System.IComparable<T>
		{
			return b.CompareTo(a);
		}
		#endregion
	}
}
