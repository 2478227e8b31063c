/*
 * Drives an on-screen tutorial hand: fading it in and out, moving it to a tap point chosen by
 * booster type, playing a press with expanding wave sprites, and fading a text label. Each
 * animation kind lives in its own scenario field (text, click, hand), and starting a new one in a
 * slot stops the one still running there. Repeated clicking is a loop: StartClicking plays one
 * click followed by checkIsClicking, which calls StartClicking again while isClicking stays true.
 * Awake adapts the tap points to the screen width before anything is played, and SetPause pauses
 * or resumes the three slots.
 */
using System;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using UnityEngine;

namespace Assets.Scripts.Scenes.Levels.Waves.Conditions.Teaching.Prototype {
	public class TeachingHand : MonoBehaviour {
		/// <summary>
		/// Base click timing. With 0.3 the move takes 0.45, the press 0.15, the wave 0.2, and the
		/// label release waits 0.1 before its own 0.3.
		/// </summary>
		private const float ClickDuration = 0.3f;
		[SerializeField] private UISprite handSprite;
		[SerializeField] private Wave clickWave;
		[SerializeField] private UILabel label;
		[SerializeField] private List<TapPosition> tapPositions;

		/// <summary>
		/// The tap point the hand last moved to. getClickScenario compares against it to skip the
		/// move, and it stays null until SetPosition or the first click.
		/// </summary>
		private TapPosition _currentPosition;

		private HandState handState;

		/// <summary>
		/// Read by checkIsClicking when each looped click ends. Clearing it stops the loop after
		/// the current click.
		/// </summary>
		private bool isClicking;
		private float lastDelay;

		private BoosterType lastBoosterType = BoosterType.Undefined;

		private ISyncScenarioItem textScenario;
		private ISyncScenarioItem clickScenario;
		/// <summary>
		/// Remembers the click started by StartClicking, so a repeat call can tell a running loop
		/// apart from a one-off Click.
		/// </summary>
		private ISyncScenarioItem loopClickScenario;
		private ISyncScenarioItem handScenario;

		public bool IsShown {
			get { return handState == HandState.Showed; }
		}

		private void Awake() {
			var uiRoot = GetComponentInParent<UIRoot>();
			foreach (var tapPosition in tapPositions) {
				// Shifts each tap point by half the difference between the active and the authored
				// width (outward when wider, inward when narrower), keeping its side of centre; a
				// point at x = 0 stays put because its sign is zero. Example: active 1280, manual
				// 1136 moves x = 200 to 272.
				tapPosition.Position.x += (uiRoot.GetActiveWidth() - uiRoot.manualWidth) / 2f *
				                          Math.Sign(tapPosition.Position.x);
			}

			// Resets the hand, clears any wave at once and hides the label before first use.
			HideHand();
			HideWave(0);

			label.alpha = 0;
			label.transform.localScale = Vector3.one;
		}

		public void SetPause(bool pause) {
			if (pause) {
				if (!textScenario.IsNullOrComplete()) textScenario.Pause();
				if (!clickScenario.IsNullOrComplete()) clickScenario.Pause();
				if (!handScenario.IsNullOrComplete()) handScenario.Pause();
			} else {
				if (!textScenario.IsNullOrComplete()) textScenario.Play();
				if (!clickScenario.IsNullOrComplete()) clickScenario.Play();
				if (!handScenario.IsNullOrComplete()) handScenario.Play();
			}
		}

		#region Panel Hand

		public void ShowHand() {
			if (handState == HandState.Showed) return;
			playHandScenario(showHandScenario(0.5f));
			handState = HandState.Showed;
		}

		public void HideHand() {
			if (handState == HandState.Hidden) return;
			playHandScenario(hideHandScenario(0.5f));
			HideWave(0.1f);
			handState = HandState.Hidden;
		}

		#endregion

		public void Click(BoosterType boosterType = BoosterType.Undefined, float delay = ClickDuration) {
			// A call is dropped while any click or hide-wave scenario still runs. Nothing is
			// queued.
			if (clickScenario != null && !clickScenario.IsComplete()) return;
			clickScenario = getClickScenario(boosterType, ClickDuration, delay);
			clickScenario.Play();
		}

		public void StartClicking(BoosterType boosterType = BoosterType.Undefined, float delay = ClickDuration) {
			lastBoosterType = boosterType;
			lastDelay = delay;
			isClicking = true;
			// When a looping click is already running, only the stored booster and delay are updated;
			// checkIsClicking picks them up when that click ends. Any other running click scenario is stopped.
			if (!clickScenario.IsNullOrComplete()) {
				if (clickScenario == loopClickScenario) return;
				clickScenario.Stop();
			}
			clickScenario = getClickScenario(lastBoosterType, ClickDuration, lastDelay);
			loopClickScenario = clickScenario;
			// The wrapper runs the click and then checkIsClicking. Only the inner click is stored,
			// and that is what SetPause and HideWave reach.
			new SyncScenario(clickScenario, new ActionScenarioItem(checkIsClicking)).Play();
		}

		public void SetPosition(BoosterType boosterType) {
			// Expects tapPositions to contain an entry for boosterType.
			_currentPosition = tapPositions.Find(p => p.BoosterType == boosterType);
			transform.localPosition = _currentPosition.Position;
		}

		/// <summary>
		/// Passes the stored booster and delay, so values changed during a loop apply from the next
		/// cycle.
		/// </summary>
		void checkIsClicking() {
			if (isClicking) {
				StartClicking(lastBoosterType, lastDelay);
			}
		}

		public void StopClicking() {
			isClicking = false;
			// Fades the wave over a third of ClickDuration, 0.1 s, and this also stops the click
			// in progress.
			HideWave(ClickDuration / 3);
		}

		/// Text Callout ///

		public ISyncScenarioItem ShowText(string text, float duration, EaseType easeType = EaseType.CubicOut) {
			// Stops the previous text tween so only one tween drives the label alpha.
			if (!textScenario.IsNullOrComplete()) {
				textScenario.Stop();
			}
			label.text = text;
			textScenario = new AlphaTween(label, 1f, duration);
			return textScenario.PlayAndReturnSelf();
		}

		public ISyncScenarioItem HideText(float duration, EaseType easeType = EaseType.CubicIn) {
			if (!textScenario.IsNullOrComplete()) {
				textScenario.Stop();
			}
			textScenario = new AlphaTween(label, 0f, duration);
			return textScenario.PlayAndReturnSelf();
		}

		public void HideWave(float duration) {
			if (clickScenario != null && !clickScenario.IsComplete()) {
				clickScenario.Stop();
			}
			// The hide-wave scenario takes the click slot, so Click is ignored until it completes.
			clickScenario = getHideWaveScenario(duration);
			clickScenario.Play();
		}


		#region Scenarios

		void playHandScenario(ISyncScenarioItem scenario) {
			if (handScenario != null && !handScenario.IsComplete()) {
				handScenario.Stop();
			}
			handScenario = scenario;
			handScenario.Play();
		}

		ISyncScenarioItem showHandScenario(float duration) {
			// First sets alpha to 0 and scale to 1 with tweens given no duration, then fades in
			// over the given duration.
			return new SyncScenario(
				new CompositeItem(
					new AlphaTween(this, 0),
					new ScaleTween(this, Vector3.one)
				),
				new AlphaTween(this, 1f, duration)
			);
		}

		ISyncScenarioItem hideHandScenario(float duration) {
			return new SyncScenario(
				new CompositeItem(
					new AlphaTween(this, 0, duration),
					new ScaleTween(this, Vector3.one, duration)
				)
			);
		}

		ISyncScenarioItem getClickScenario(BoosterType boosterType, float duration, float delay) {
			var position = tapPositions.Find(p => p.BoosterType == boosterType);
			ISyncScenarioItem moveScenario;
			// Same point as before, so an empty scenario stands in for the move.
			if (position == _currentPosition) {
				moveScenario = new SyncScenario();
			} else {
				_currentPosition = position;
				moveScenario = new MoveTween(this, _currentPosition.Position, duration * 1.5f, EaseType.SineOut);
			}

			// Order of steps: reset the scales, wait delay in real time, move, squash the hand and
			// label over half the duration, then play the wave while both spring back, with the
			// label starting a third later.
			return new SyncScenario(
				new CompositeItem(
					new ScaleTween(handSprite, Vector3.one),
					new ScaleTween(label, Vector3.one)
				),
				new TimeWaiterScenarioItem(delay, useRealTime: true),
				moveScenario,
				new CompositeItem(
					new ScaleTween(handSprite, new Vector3(1f, 0.9f, 1f), duration / 2f, EaseType.SineOut),
					new ScaleTween(label, new Vector3(0.9f, 0.9f, 1f), duration / 2, EaseType.SineOut)
				),
				new CompositeItem(
					getWaveScenario(duration - 0.1f),
					new ScaleTween(handSprite, Vector3.one, duration, EaseType.SineOut),
					new SyncScenario(
						new TimeWaiterScenarioItem(duration / 3, useRealTime: true),
						new ScaleTween(label, Vector3.one, duration, EaseType.SineOut)
					)
				)
			);
		}

		/// <summary>
		/// Every wave sprite starts transparent, 10 units right and at zero scale. It fades in over
		/// 0.05 s, slides to 30 right while growing to full size over duration, then fades out over
		/// 0.05 s. All sprites run together.
		/// </summary>
		ISyncScenarioItem getWaveScenario(float duration) {
			var itemList = new List<ISyncScenarioItem>();
			for (int i = 0; i < clickWave.Sprites.Count; i++) {
				var sprite = clickWave.Sprites[i];
				itemList.Add(new SyncScenario(
					new CompositeItem(
						new AlphaTween(sprite, 0),
						new MoveTween(sprite, Vector3.right * 10f, TweenSpace.Local),
						new ScaleTween(sprite, Vector3.zero)
					),
					new AlphaTween(sprite, 1f, 0.05f),
					new CompositeItem(
						new MoveTween(sprite, Vector3.right * 30f, duration, EaseType.Linear,
							space: TweenSpace.Local),
						new ScaleTween(sprite, Vector3.one, duration, EaseType.Linear)
					),
					new AlphaTween(sprite, 0f, 0.05f)
				));
			}

			return new CompositeItem(itemList);
		}

		/// <summary>
		/// Fades every wave sprite and restores the label and hand scale over the same duration,
		/// all in parallel.
		/// </summary>
		ISyncScenarioItem getHideWaveScenario(float duration) {
			var itemList = new List<ISyncScenarioItem>();
			for (int i = 0; i < clickWave.Sprites.Count; i++) {
				var sprite = clickWave.Sprites[i];
				itemList.Add(new AlphaTween(sprite, 0, duration));
			}

			itemList.Add(new ScaleTween(label, Vector3.one, duration, EaseType.SineOut));
			itemList.Add(new ScaleTween(handSprite, Vector3.one, duration, EaseType.SineOut));

			return new CompositeItem(itemList);
		}

		#endregion
	}
}
