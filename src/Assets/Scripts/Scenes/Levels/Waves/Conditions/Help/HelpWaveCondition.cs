/*
 * Runs a timed help wave. It adds up frame deltas and, as each scheduled tap or text time passes,
 * tells the view to animate the hand or show the next text. Taps and texts are held in stacks with
 * the earliest on top, so Update only ever peeks at the top. Creeps always pass, and the wave is
 * done once elapsed time reaches the template's Time.
 */
using System.Collections.Generic;
using Assets.Scripts.CommonImpl;
using Assets.Scripts.CommonImpl.Players.Boosters;
using Assets.Scripts.Scenes.Levels.Waves.Conditions.Creeps;
using Assets.Scripts.Scenes.MainScene.Creeps.CreepTypes;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Assets.Scripts.Scenes.Levels.Waves.Conditions.Help
{
	public class HelpWaveCondition: WaveCondition
	{
		#region private properties

		private readonly HelpWaveConditionTemplate _template;
		private readonly HelpWaveConditionView _view;
		private readonly Stack<HelpTap> _taps;
		private readonly Stack<HelpText> _texts;
		private float _time;
		private readonly IBoostersCollection _boostersCollection;

		#endregion

		public HelpWaveCondition(HelpWaveConditionTemplate template, HelpWaveConditionView view)
		{
			_template = template;
			_view = view;
			_time = 0;

			_boostersCollection = new BoostersCollection(true);

			// Инициализируем очередь с тапами и текстом
			var helpTaps = new List<HelpTap>(_template.Taps);
			// The list is sorted latest first, and the Stack constructor pushes in list order, so
			// the earliest entry ends on top. Example: times 3, 1, 2 sort to 3, 2, 1 and pop as 1,
			// 2, 3.
			helpTaps.Sort((a, b) => reverseComparison(a, b));
			_taps = new Stack<HelpTap>(helpTaps);

			var helpTexts = new List<HelpText>(_template.Texts);
			helpTexts.Sort((a, b) => reverseComparison(a, b));
			// The earliest text is popped just below and shown at once, without animation and
			// whatever its Time is; an empty Texts list makes that Pop throw.
			_texts = new Stack<HelpText>(helpTexts);
			
			// Ставим самый первый текст
			_view.SetHelpText(_texts.Pop().Text, false);
			_view.Hand.ResetPosition();
		}

		public IBoostersCollection BoostersCollection
		{
			get { return _boostersCollection; }
		}

		#region methods

		public override bool Passed(CreepBase creep, PassingType type)
		{
			return true;
		}

		public override void Update(float deltaTime)
		{
			_time += deltaTime;
			
			// At most one tap and one text fire per frame, and only once elapsed time is strictly
			// greater than their Time, so entries that share a time fire on consecutive frames.
			if (_taps.Count > 0 && _taps.Peek().Time < _time)
			{
				_view.Hand.Animate(_taps.Pop().BoosterType);
			}

			if (_texts.Count > 0 && _texts.Peek().Time < _time)
			{
				_view.SetHelpText(_texts.Pop().Text, true);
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
