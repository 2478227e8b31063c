/*
 * Drives a gift popup. It copies a gift box from the gift controller's view into this popup's
 * camera space, spins and opens it, then shows the reward label and a looping halo. The popup
 * closes either directly or after a rewarded video that multiplies the reward. UpdateData with
 * "ChangeOnClose" must come first, because it sets Context, which onBeforeShow, onAfterShow and
 * close all read. Awake builds two reusable scenarios: the halo loop, started at the end of
 * onAfterShow and paused in onBeforeHide, and the label animation, played only after a successful
 * video. Subclasses supply the two label format strings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.CommonImpl.Ads;
using Assets.Scripts.Scenes.ExternalStartScreenScene.Gifts;
using UnityEngine;
using Assets.ArgoFramework.Scripts.Core.Ads;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using Assets.Scripts.CommonImpl.Tweens.Rotations;
using Assets.Scripts.CommonUIImpl.CustomPopups;
using Assets.ArgoFramework.Scripts.Core.Audio;

namespace Assets.Scripts.CommonImpl.Subscenes
{
	public abstract class GiftPopupController : CreepsLifecyclePopup, ISubsceneObjectController
	{
		public UILabel Label;
		public UILabel ShowVideoLabel;
		public UIRect ShowVideoButton;
		public GiftBox BigBox;
	
		/// <summary>
		/// PositionToOpen is the local position BigBox moves to while it spins, ScaleOnOpen is its
		/// scale at that point, and TurnCount is the number of whole turns about the up axis.
		/// </summary>
		public Vector3 PositionToOpen;
		public Vector3 ScaleOnOpen;
		public int TurnCount;
		/// <summary>
		/// Only the y and z parts are used, as shifts of the box cap when it opens.
		/// </summary>
		public Vector3 CapMotion;

		public UIRect Halo;
		public GameObject ObjectToScale;

		protected GiftPopupContext Context;

		private ISyncScenarioItem _animateLabel;
		private Camera _camera;
		private ISyncScenarioItem _scenario;
		/// <summary>
		/// Scales read in Awake, so each show can restore ObjectToScale and Halo to them.
		/// </summary>
		private Vector3 _startScale;
		private Vector3 _haloScale;
		
		protected abstract string LabelFormat();
		protected abstract string ShowVideoLabelFormat();

		protected override void Awake()
		{
			base.Awake();
			_startScale = ObjectToScale.transform.localScale;
			_haloScale = Halo.transform.localScale;
			// Halo swings -180 and then +180 degrees about its local z axis, over 10 s each; the
			// last item stops and replays the same scenario, so it loops until paused.
			_scenario = new SyncScenario(
				new RotationTween(Halo, -180 * Vector3.forward, 10f, EaseType.SineInOut, TweenSpace.Local),
				new RotationTween(Halo, 180 * Vector3.forward, 10f, EaseType.SineInOut, TweenSpace.Local),
				new ActionScenarioItem(
					() =>
					{
						_scenario.Stop();
						_scenario.Play();
					})
				);
			
			_camera = BigBox.GetComponentInParent<Camera>();
			// The target scales are read now, so the label pulses 10% up and back to its Awake
			// scale, then 0.3 s pass before close continues.
			_animateLabel = new SyncScenario(
				new ActionScenarioItem(() =>
				{
					ShowVideoButton.gameObject.SetActive(false);
					// The label now shows the multiplied reward, e.g. Count 5 and VideoFactor 3
					// show 15.
					Label.text = string.Format(LabelFormat(), Context.Gift.Count * Context.Gift.VideoFactor);
				}),
				new ScaleTween(Label, Vector3.Scale(Label.transform.localScale, Vector3.one * 1.1f), 0.2f, EaseType.SineOut),
				new ScaleTween(Label, Label.transform.localScale, 0.2f, EaseType.SineIn),
				new TimeWaiterScenarioItem(0.3f)
				);
		}

		public virtual void UpdateData(string eventType, object popupContext)
		{
			// Only "ChangeOnClose" is handled; other event types leave the popup unchanged.
			switch (eventType)
			{
				case "ChangeOnClose":
					Context = (GiftPopupContext)popupContext;
					// The video button is shown only when the strategy can pick a provider other
					// than Undefined.
					ShowVideoButton.gameObject.SetActive(AdsSelectionStrategy.Current.SelectRewardedVideo(AdsProviderType.Undefined) != AdsProviderType.Undefined);

					// The base gift is granted here, before the popup shows; the extra share is
					// granted in close, and only after a successful video.
					Context.Gift.ApplySelf();
					Label.text = string.Format(LabelFormat(), Context.Gift.Count);
					ShowVideoLabel.text = string.Format(ShowVideoLabelFormat(), Context.Gift.VideoFactor);
					break;
			}
		}
		
		public override IEnumerator onBeforeShow()
		{
			// Everything starts hidden and reset, so each show replays the opening from the same
			// state.
			Content.alpha = 0.0f;
			CloseButton.alpha = 0.0f;
			ShowVideoButton.alpha = 0.0f;
			
			Content.transform.localPosition = contentStartPosition;
			ObjectToScale.transform.localScale = _startScale;
			Halo.transform.localScale = Vector3.zero;
			BigBox.gameObject.SetActive(true);
			BigBox.DoSame(Context.GiftController.GiftViewCanTake.Box);
			// Places BigBox at the same offset from this popup's camera as the source box has from
			// the gift controller's camera, so the copy appears where the original was.
			BigBox.transform.position = _camera.transform.position + Context.GiftController.GiftViewCanTake.Box.transform.position - Context.GiftController.Camera.transform.position;
			// The original is hidden so only the copy is seen.
			Context.GiftController.GiftViewCanTake.Box.gameObject.SetActive(false);
			yield break;
		}

		public override IEnumerator onAfterShow()
		{
			// The box animation starts now and runs while the menu buttons fade. It straightens
			// the box in 0.1 s, then over 0.7 s rotates TurnCount whole turns about up plus 90
			// degrees about left while moving to PositionToOpen and scaling to ScaleOnOpen, then
			// rotates 90 degrees about left in 0.3 s.
			var item = new SyncScenario(
				RotationTweenGenerator.RotateTo(BigBox.transform, Quaternion.identity, 0.1f, EaseType.Linear),
                new CompositeItem(
                    new RotationTween(BigBox, Vector3.up * TurnCount * 360 + Vector3.left * 90, 0.7f),
                    new MoveTween(BigBox.transform, PositionToOpen, 0.7f, EaseType.SineOut, TweenSpace.Local, TweenEndValueType.To),
                    new ScaleTween(BigBox, ScaleOnOpen, 0.7f, EaseType.SineOut)
                    ),
                new RotationTween(BigBox, Vector3.left * 90, 0.3f)
				).PlayAndReturnSelf();

			// Stops the menu buttons' own animations before their widgets fade to zero alpha over
			// 0.5 s.
			foreach (var animatableButton in Context.GiftController.ButtonContext.AnimatableButtons)
				animatableButton.Stop();
			yield return this.WaitOperations(
                new AlphaTween(Context.GiftController.ButtonContext.Widgets, 0, 0.5f).PlayAndReturnSelf());	
			
			yield return this.WaitOperations(item);	

			UIAudioPlayer.Instance.PlaySound(WindowAppSound);
            Content.alpha = 1;

		    // Opens the box: the cap tilts and shifts by CapMotion's z and y over 0.6 s. After 0.1
		    // s, the content and halo grow to their Awake scales while the box body slides 2 units
		    // along global z and shrinks to nothing. The close and video buttons fade in over 0.2
		    // s.
		    yield return this.WaitOperations(
                new CompositeItem(
                    new RotationTween(BigBox.Cap, Vector3.left* 90, 0.2f, EaseType.Linear, TweenSpace.Global),
                    new MoveTween(BigBox.Cap, new Vector3(0, 0, CapMotion.z), 0.6f, EaseType.Linear, TweenSpace.Local, TweenEndValueType.Shift),
                    new MoveTween(BigBox.Cap, new Vector3(0, CapMotion.y, 0), 0.6f, EaseType.Linear, TweenSpace.Local, TweenEndValueType.Shift),
                    new SyncScenario(
                        new TimeWaiterScenarioItem(0.1f),
                        new CompositeItem(
                            new ScaleTween(ObjectToScale, _startScale, 0.5f), 
                            new ScaleTween(Halo, _haloScale, 0.5f), 
                            new MoveTween(BigBox.Box, new Vector3(0, 0, 2), 0.5f, EaseType.Linear, TweenSpace.Global, TweenEndValueType.Shift), 
                            new ScaleTween(BigBox.Box, Vector3.zero, 0.5f)
                            )
                        ),
                    new AlphaTween(new object[] { CloseButton, ShowVideoButton }, 1, 0.2f)
                ).PlayAndReturnSelf()
				);
		    // The halo loop starts only once the opening has finished.
		    _scenario.Play();

		}

		public override IEnumerator onBeforeHide()
		{
			// Pauses the halo loop and shrinks the halo away over 0.1 s alongside the base hide.
			_scenario.Pause();
			new ScaleTween(Halo, Vector3.zero, 0.1f).Play();
			return base.onBeforeHide();
		}

		public void OnShowVideo()
		{
			// Runs on the SyncCode singleton rather than on this component.
			Singleton<SyncCode>.Instance.StartCoroutine(close(true));
		}

		public void OnCloseButtonClick()
		{
			Singleton<SyncCode>.Instance.StartCoroutine(close(false));
		}

		/// <summary>
		/// showVideo is reused: after the video it holds whether the video succeeded, so a failed
		/// video closes like the close button, without the extra reward or the label animation.
		/// </summary>
		private IEnumerator close(bool showVideo)
		{
			if (showVideo)
			{
				yield return CreepAdsManager.Instance.ShowRewardedVideoWithWaiting(AdsSelectionStrategy.Current.SelectRewardedVideo(AdsProviderType.Undefined), result => showVideo = result.IsSuccess);
				// The next video group is chosen whether or not the video succeeded.
				AdsSelectionStrategy.Current.NextRewardedVideoGroup();
			}
			if (showVideo)
				Context.Gift.ApplyAdditional();

			// Input stays blocked from the label animation until the subscene has faded out.
			InteractiveUIManager.Instance.BlockUI();
			if (showVideo)
				yield return this.WaitOperations(_animateLabel.PlayAndReturnSelf());
			yield return SubsceneManager.Instance.UpdateView(SubsceneViewActionType.FADE, subscenesNames: new[] {"Prefabs/Subscenes/BoosterGiftRoot"});
			InteractiveUIManager.Instance.UnblockUI();
			// OnClose is optional and runs after the popup has faded out.
			if (Context.OnClose != null)
				 Context.OnClose();
		}
	}
}
