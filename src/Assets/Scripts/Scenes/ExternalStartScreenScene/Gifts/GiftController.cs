/*
 * Drives a gift button that switches between a progress-bar view and a takeable gift box.
 * UpdateView either switches at once through updateViewMoment or plays the reveal scenario built
 * in Awake, which ends by starting a looping wobble scenario. OnTakeClick takes a gift from the
 * player's GiftProgress and opens the popup subscene for its type. When that popup closes, the
 * view and progress bar are reset, an optional planet popup coroutine runs, a notification or an
 * ad follows, and the other buttons are restored. _lastCanTake and _currentItem are the shared
 * state that AnimateIfNeed, RevertChanges and Stop check.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using Assets.Scripts.CommonImpl;
using Assets.Scripts.CommonImpl.Ads;
using Assets.Scripts.CommonImpl.Notifications;
using Assets.Scripts.CommonImpl.Subscenes;
using Assets.Scripts.CommonImpl.Tweens.Rotations;
using Assets.Scripts.Scenes.Gifts;
using UnityEngine;

namespace Assets.Scripts.Scenes.ExternalStartScreenScene.Gifts
{
	public class GiftController : AnimatableButton
	{
		public GiftViewCanNotTake GiftViewCanNotTake;
		public GiftViewCanTake GiftViewCanTake;

		public ButtonContextClass ButtonContext;
		/// <summary>
		/// Stays null until the view has been set once; OnTakeClick and AnimateIfNeed act only when
		/// it is true.
		/// </summary>
		private bool? _lastCanTake;

		/// <summary>
		/// Holds whichever of _showItem or _animateTake was last started, so OnDisable, Stop and
		/// RevertChanges can halt it.
		/// </summary>
		private ISyncScenarioItem _currentItem;
		private ISyncScenarioItem _showItem;
		private ISyncScenarioItem _animateTake;

		[System.NonSerialized]
		public Camera Camera;
		private static GiftProgress giftProgress { get { return Singleton<Game>.Instance.Player.GiftProgress; } }

		private void Awake()
		{
			Camera = GetComponentInParent<Camera>();
			// Init reads the take box's current transform as the shown pose and the not-take box's
			// transform as the hidden pose, so it must run before any tween moves either box.
			GiftViewCanTake.Box.gameObject.SetActive(false);
			GiftViewCanTake.Init(GiftViewCanNotTake.Box);

			// Waits 0.4 s, then swaps in the take box at the hidden pose and grows it into place
			// while the progress bar fades out. Last, it marks the gift takeable, starts the
			// wobble and enables the collider. _animateTake is read only when that last step runs,
			// after Awake has assigned it below.
			_showItem = new SyncScenario(
				new TimeWaiterScenarioItem(0.4f),
				new ActionScenarioItem(
					() =>
					{
						GiftViewCanNotTake.gameObject.SetActive(false);
						GiftViewCanTake.Box.gameObject.SetActive(true);
						GiftViewCanTake.SetView(false);
					}),
				new CompositeItem(
					GiftViewCanTake.ShowItem(),
					new ActionScenarioItem(() => GiftViewCanNotTake.Sprite.gameObject.SetActive(false)),
					new AlphaTween(GiftViewCanNotTake.ProgressBar.Widget, 0f)
				),
				new ActionScenarioItem(
					() =>
					{
						_lastCanTake = true;
						_currentItem = _animateTake.PlayAndReturnSelf();
						GiftViewCanTake.Collider.enabled = true;
					}));

			// After 1 s, rotation tweens with targets 10, -20, 20, -20 and 10 about the forward
			// axis swing the box. It first scales up 1.05x and returns to the scale captured here
			// at Awake. After a 2 s pause the scenario restarts itself.
			_animateTake = new SyncScenario(
				new TimeWaiterScenarioItem(1f),
				new CompositeItem(
					new RotationTween(GiftViewCanTake.Box, 10 * Vector3.forward, 0.15f, EaseType.SineOut, TweenSpace.Global),
					new ScaleTween(GiftViewCanTake.Box, Vector3.Scale(GiftViewCanTake.Box.transform.localScale, Vector3.one * 1.05f), 0.15f)
					),
				new RotationTween(GiftViewCanTake.Box, -20 * Vector3.forward, 0.3f, EaseType.SineInOut, TweenSpace.Global),
				new RotationTween(GiftViewCanTake.Box, 20 * Vector3.forward, 0.3f, EaseType.SineInOut, TweenSpace.Global),
				new RotationTween(GiftViewCanTake.Box, -20 * Vector3.forward, 0.3f, EaseType.SineInOut, TweenSpace.Global),
				new CompositeItem(
					new RotationTween(GiftViewCanTake.Box, 10 * Vector3.forward, 0.15f, EaseType.SineIn, TweenSpace.Global),
					new ScaleTween(GiftViewCanTake.Box, GiftViewCanTake.Box.transform.localScale, 0.15f)
					),

				new TimeWaiterScenarioItem(2f),
				new ActionScenarioItem(() =>
				{
					// Restarting from inside its own last item makes the wobble loop until
					// something outside calls Stop.
					_animateTake.Stop();
					_animateTake.Play();
				}));
		}

		private void OnDisable()
		{
			if(_currentItem != null)
				_currentItem.Stop();
		}

		public void OnTakeClick(bool onEnd, bool tryShowNotification, IEnumerator planetPopupCoroutine = null)
		{
			// A null state counts as not takeable, so clicks before the first view update do
			// nothing.
			if (_lastCanTake == null || _lastCanTake == false) return;
			var gift = giftProgress.TakeGift();
			// When TakeGift returns null, no popup opens.
			if (Equals(gift, null)) return;

			StartCoroutine(showPopupCoroutine(gift, onEnd, tryShowNotification, planetPopupCoroutine));
		}

		private void updateViewMoment(bool canTake)
		{
			GiftViewCanNotTake.gameObject.SetActive(!canTake);
		 	// Resetting alpha to 1 undoes the fade that _showItem applies to the progress bar.
		 	GiftViewCanNotTake.ProgressBar.Widget.alpha = canTake ? 0f : 1f;
			GiftViewCanNotTake.Sprite.gameObject.SetActive(!canTake);

			GiftViewCanTake.SetView(canTake);
			GiftViewCanTake.Box.gameObject.SetActive(canTake);
			_lastCanTake = canTake;
		}

		private void updateViewAnimate()
		{
			_currentItem = _showItem.PlayAndReturnSelf();
		}

		private IEnumerator showPopupCoroutine(IGift gift, bool onEnd, bool tryShowNotification, IEnumerator planetPopupCoroutine)
		{
			// The popup subscene is chosen by the gift's type.
			var subsceneName = GiftSettings.Subscenes[gift.GiftType];
			var context = new GiftPopupContext
			{
				Gift = gift,
				OnClose = () => StartCoroutine(onClosePopupCoroutine(onEnd, tryShowNotification, planetPopupCoroutine)),
				GiftController = this
			};
			// The context is sent before the show starts, so the popup already holds the close
			// callback when it appears; input stays blocked until the show finishes.
			Singleton<SubsceneManager>.Instance.FireSubsceneEvent("ChangeOnClose", context, subsceneName);
			Singleton<InteractiveUIManager>.Instance.BlockUI();
			yield return Singleton<SubsceneManager>.Instance.UpdateView(SubsceneViewActionType.SHOW, subsceneName);
			Singleton<InteractiveUIManager>.Instance.UnblockUI();
		}

		private IEnumerator onClosePopupCoroutine(bool onEnd, bool tryShowNotification, IEnumerator planetPopupCoroutine)
		{
			// Cleared first so AnimateIfNeed and RevertChanges treat the box as not takeable
			// during the close sequence. UpdateView(false) then sets the state to whatever
			// CanTakeGift reports.
			_lastCanTake = false;
			UpdateView(false);
			UpdateCurrentProgress();

			if (planetPopupCoroutine != null)
				yield return StartCoroutine(planetPopupCoroutine);

			// Either notifications are registered or an ad is tried, never both.
			if (tryShowNotification)
				Singleton<CreepNotificationManager>.Instance.TryRegisterNotifications(onEnd);
			else
				yield return ShowAdsHelper.TryShowAds(ShowingAdsPosition.AfterShowMenu);
			// Buttons are reverted before the 0.3 s fade-in and re-animated only after it
			// completes.
			foreach (var animatableButton in ButtonContext.AnimatableButtons)
				animatableButton.RevertChanges();

			yield return Singleton<SyncCode>.Instance.WaitOperations(ButtonContext.Widgets.PlayAndReturnSelf(new AlphaTween(1f, 0.3f)));

			foreach (var animatableButton in ButtonContext.AnimatableButtons)
				animatableButton.AnimateIfNeed();
		}

		[System.Serializable]
		public class ButtonContextClass
		{
			public List<UIWidget> Widgets;
			public List<AnimatableButton> AnimatableButtons;
		}

		public void UpdateView(bool withAnimate, int? currentProgress = null)
		{
			var canTake = giftProgress.CanTakeGift(currentProgress);
			// An animated call with an unchanged state is ignored, so a running wobble is not
			// restarted; an instant call always reapplies the view.
			if (_lastCanTake == canTake && withAnimate) return;

			// Only the switch to takeable is animated, e.g. UpdateView(true) when CanTakeGift is
			// false still applies instantly.
			if (!withAnimate || !canTake)
				updateViewMoment(canTake);
			else
				updateViewAnimate();
		}

		public void UpdateCurrentProgress(int? currentProgress = null)
		{
			// Without an argument the player's stored progress is shown.
			currentProgress = currentProgress ?? giftProgress.CurrentProgress;
			GiftViewCanNotTake.ProgressBar.UpdateProgressBar(currentProgress.Value, giftProgress.NeedScore);
		}

		public override void AnimateIfNeed()
		{
			// Starts the wobble only when takeable and no scenario is running, so it never cuts
			// into the reveal.
			if (_lastCanTake != null && _lastCanTake.Value && _currentItem.IsNullOrComplete())
				_currentItem = _animateTake.PlayAndReturnSelf();
		}

		public override void RevertChanges()
		{
			// Only the wobble is undone; snapping back through updateViewMoment clears any tilt or
			// scale it left. A running reveal is left alone.
			if (_currentItem == _animateTake)
			{
				_currentItem.Stop();
				updateViewMoment(_lastCanTake != null && _lastCanTake.Value);
			}
		}

		public override void Stop()
		{
			// Unlike RevertChanges, this leaves the box in whatever pose the wobble reached.
			if (!_currentItem.IsNullOrComplete() && _currentItem == _animateTake)
				_currentItem.Stop();
		}
	}

	public class GiftProgressBar : MonoBehaviour
	{
		public UIWidget Widget;
		public UISprite CountSprite;
		public UILabel Label;

		public void UpdateProgressBar(int count, int from)
		{
			// Clamped so that, e.g., count 12 of 10 shows "10/10" with a full fill.
			count = Mathf.Min(count, from);
			CountSprite.fillAmount = count/(float)from;
			Label.text = string.Format("{0}/{1}", count, from);
		}
	}

	public class GiftViewCanNotTake : MonoBehaviour
	{
		public GiftBox Box;
		public UISprite Sprite;
		public GiftProgressBar ProgressBar;
	}

	public class GiftViewCanTake : MonoBehaviour
	{
		public GiftBox Box;
		public Collider Collider;

		private Vector3 _showedSize;
		private Vector3 _notShowedSize;
		private Vector3 _showedPosition;
		private Vector3 _notShowedPosition;
		private Quaternion _showedRotation;
		private Quaternion _notShowedRotation;

		private ISyncScenarioItem _animateShow;

		/// <summary>
		/// _animateShow tweens the box from its current pose back to the shown pose with 0.4 s
		/// elastic easing.
		/// </summary>
		public void Init(GiftBox notTakenBox)
		{
			_showedSize = Box.transform.localScale;
			_notShowedSize = notTakenBox.transform.localScale;
			_showedPosition = Box.transform.localPosition;
			_notShowedPosition = notTakenBox.transform.localPosition;
			_showedRotation = Box.transform.localRotation;
			_notShowedRotation = notTakenBox.transform.localRotation;

			_animateShow = new CompositeItem(
			new ScaleTween(Box, _showedSize, 0.4f, EaseType.ElasticOut),
			new MoveTween(Box, _showedPosition, 0.4f, EaseType.ElasticOut, TweenSpace.Local),
			new DynamicActionScenarioItem(() => Box.gameObject.RotateTo(_showedRotation, 0.4f, EaseType.ElasticOut, TweenSpace.Local)));
		}

		public void SetView(bool canTake)
		{
			// With canTake false the box takes the not-take box's pose, which is where ShowItem
			// starts growing it from.
			Box.transform.localScale = getSize(canTake);
			Box.transform.localPosition = getPosition(canTake);
			Box.transform.localRotation = getRotation(canTake);
			Collider.enabled = canTake;
		}

		public ISyncScenarioItem ShowItem()
		{
			return _animateShow;
		}

		private Vector3 getSize(bool canTake)
		{
			return !canTake ? _notShowedSize : _showedSize;
		}
		private Vector3 getPosition(bool canTake)
		{
			return !canTake ? _notShowedPosition : _showedPosition;
		}
		private Quaternion getRotation(bool canTake)
		{
			return !canTake ? _notShowedRotation : _showedRotation;
		}
	}
}
