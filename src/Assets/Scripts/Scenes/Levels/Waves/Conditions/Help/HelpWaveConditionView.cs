/*
 * Shows help text in a label and exposes the hand to the wave condition. Awake builds a pulse that
 * scales the label to 110% over 0.2 s, then back to its Awake-time scale over another 0.2 s.
 * SetHelpText replaces the text and plays the pulse only when animate is true.
 */
using Assets.ArgoFramework.Scripts.Core;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using UnityEngine;

namespace Assets.Scripts.Scenes.Levels.Waves.Conditions.Help
{
	public class HelpWaveConditionView: MonoBehaviour
	{
		public Hand Hand;
		public UILabel Label;
		
		#region private properties

		private ISyncScenarioItem _animateHelp;

		#endregion

		private void Awake()
		{
			_animateHelp = new SyncScenario(
				new ScaleTween(Label, Vector2.Scale(Label.transform.localScale, new Vector2(1.1f, 1.1f)), 0.2f,
					EaseType.Linear, TweenEndValueType.To),
				new ScaleTween(Label, Label.transform.localScale, 0.2f,
					EaseType.Linear, TweenEndValueType.To));
		}

		public void SetHelpText(string text, bool animate)
		{
			Label.text = text;

			if (animate)
			{
				_animateHelp.Play();
			}
		}
	}
}
