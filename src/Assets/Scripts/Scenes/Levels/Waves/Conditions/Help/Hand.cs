/*
 * Animates a tutorial hand: it moves to a stored tap position, squashes, fires the matching
 * action, then springs back to its size while a ripple of wave sprites plays. Awake adjusts the
 * authored positions to the active UI width, hides the wave sprites and builds one scenario that
 * every call reuses. Animate only chooses the target position and replays that scenario. The move
 * target and the action both read _currentPosition, so Animate sets it before Play.
 */
using System;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Events.Impl.GlobalEvents;
using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using Assets.Scripts.CommonImpl;
using UnityEngine;

namespace Assets.Scripts.Scenes.Levels.Waves.Conditions.Help
{
	public class Hand: MonoBehaviour
	{
		/// <summary>
		/// Pairs a booster type with a local hand position; the Undefined entry is used both for
		/// the gate tap and by ResetPosition.
		/// </summary>
		[Serializable]
		public class TapPosition
		{
			public BoosterType BoosterType;
			public Vector3 Position;
		}

		[Serializable]
		public class Wave
		{
			public List<UISprite> Sprites;
		}

		public UISprite HandSprite;
		public Wave ClickWave;
		public List<TapPosition> TapPositions;
		public Vector2 WaveDelta = new Vector2(20, 20);

		private ISyncScenarioItem _scenarioItem;
		/// <summary>
		/// Set by Animate and read by the move lambda and the action step; it stays null until the
		/// first Animate.
		/// </summary>
		private TapPosition _currentPosition;

		private void Awake()
		{
			var uiRoot = GetComponentInParent<UIRoot>();

			foreach (var tapPosition in TapPositions)
			{
				// Shifts each tap position by half the width difference (outward when wider, inward
				// when narrower), keeping its sign, so positions authored for the manual width stay
				// anchored to the screen edges. Example: active width 1280, manual width 1024 moves
				// x = 400 to 528 and x = -400 to -528. A position with x = 0 never moves.
				tapPosition.Position.x += (ArgoHelper.GetActiveWidth(uiRoot) - uiRoot.manualWidth) / 2f
					* Math.Sign(tapPosition.Position.x);
			}

			foreach (var sprite in ClickWave.Sprites)
			{
				sprite.alpha = 0;
			}

			_scenarioItem = new SyncScenario(
				new DynamicActionScenarioItem(
					() =>
					{
						// The tween is built inside the lambda, so it targets the position chosen
						// by the latest Animate call and not the position held when Awake ran.
						return new MoveTween(
							this, _currentPosition.Position,
							0.45f, EaseType.SineOut,
							TweenSpace.Local, TweenEndValueType.To);
					}),
				new CompositeItem(
					new SizeTween(
						HandSprite,
						Vector2.Scale(HandSprite.localSize, new Vector2(1, 0.9f)),
						0.15f, EaseType.SineOut,
						endValueType: TweenEndValueType.To)),
				new ActionScenarioItem(
					() =>
					{
						// Undefined means the tap targets the gate, so a global MoveGateEvent is
						// raised; any other type clicks the booster in the boosters menu whose
						// type matches.
						if (_currentPosition.BoosterType == BoosterType.Undefined)
						{
							GlobalEventManager.Instance.Raise(new MoveGateEvent());
						}
						else
						{
							Singleton<Game>.Instance.GameController.BoostersMenu.Boosters.Find(
								b => b.BoosterType == _currentPosition.BoosterType).OnClick();
						}
					}),
				new CompositeItem(
					generateWave(0.2f),
					new SizeTween(
						HandSprite,
						HandSprite.localSize,
						0.3f, EaseType.SineOut,
						TweenEndValueType.To)));
		}

		/// <summary>
		/// Builds one sub-scenario per wave sprite and combines them in a CompositeItem. Each
		/// sprite is reset to alpha 0, x offset 10 and scale 0, fades in over 10% of duration, then
		/// moves to x 30 and grows to full scale over 90%, waits 0.05 s and fades out in 0.05 s.
		/// With duration 0.2 this gives 0.02 s of fade-in and 0.18 s of growth.
		/// </summary>
		private ISyncScenarioItem generateWave(float duration)
		{
			var waveScenario = new List<ISyncScenarioItem>();

			for (var sphereIndex = 0; sphereIndex < ClickWave.Sprites.Count; sphereIndex++)
			{
				var sprite = ClickWave.Sprites[sphereIndex];

				waveScenario.Add(new SyncScenario(
					new CompositeItem(
						new AlphaTween(sprite, 0), 
						new MoveTween(sprite, Vector3.right * 10, endValueType:TweenEndValueType.To),
						new ScaleTween(sprite, Vector3.zero, endValueType: TweenEndValueType.To)),
					new AlphaTween(sprite, 1, 0.1f * duration),
					new CompositeItem(
						new MoveTween(
							sprite, Vector3.right * 30, 
							0.9f * duration, EaseType.Linear, 
							TweenSpace.Local, TweenEndValueType.To),
						new ScaleTween(
							sprite, Vector3.one, 
							0.9f * duration, EaseType.Linear, 
							endValueType: TweenEndValueType.To)),
					new TimeWaiterScenarioItem(0.05f, true),
					new AlphaTween(sprite, 0, 0.05f)));
			}

			return new CompositeItem(waveScenario);
		}

		/// <summary>
		/// The first TapPositions entry with a matching type wins, and the default Undefined
		/// targets the gate.
		/// </summary>
		public void Animate(BoosterType boosterType = BoosterType.Undefined)
		{
			_currentPosition = TapPositions.Find(p => p.BoosterType == boosterType);
			_scenarioItem.Play();
		}

		public void ResetPosition()
		{
			transform.localPosition = TapPositions.Find(p => p.BoosterType == BoosterType.Undefined).Position;
		}
	}
}
