/*
 * Builds and drives an NGUI popup whose title, body and bottom strips are stacked around the
 * body's centre. Init must run first. It takes the type from a PopupDeclaration, checks the
 * inspector fields, finds the camera and passes the type to the close and info buttons. It then
 * calls prepareDialog, which stretches the strips and fade across the camera, lays out heights,
 * adds a full-screen close area and resets anchors. Show and Hide switch PopupPanel at once, while
 * the animated variants run coroutines on the SyncCode singleton that switch PopupPanel around
 * tweens of the popup's own object.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.Singletons;

public class Popup : MonoBehaviour
{
	public const int TITLE_SPACE = 16; // space between the heading and the body
	public const int BOTTOM_SPACE = 5; // space between the body and the bottom of the popup
	/// <summary>
	/// Default for verticalOffset, which prepareDialog applies as the popup's local y.
	/// </summary>
	public const int RESOURCE_BARS_OFFSET = -28;
	
	public string Type;
	public UIPanel PopupPanel;
	public UIWidget TitleArea;
	public UIWidget BodyArea;
	public UIWidget BottomArea;
	public PopupCloseButton CloseButton;
	public PopupInfoButton InfoButton;
	public bool FadeEffect;
	public ArgoSprite Fade;
	
	public int verticalOffset = RESOURCE_BARS_OFFSET;

	/// <summary>
	/// Found in Init; every anchor set by stretchOnPanel and stretchWidthOnPanel targets its
	/// transform, so it must be set before prepareDialog runs.
	/// </summary>
	private Camera popupCamera;
	private UIWidget closePopupAreaWidget;
	
	public virtual void Init(PopupDeclaration popupDeclaration)
	{
		// A null declaration leaves the popup untouched and unprepared.
		if (popupDeclaration == null)
			return;
		
		Type = popupDeclaration.PopupType;
		// Only logs missing fields; Init carries on, so a null area is still used later in
		// prepareDialog.
		checkUnityFields();
		
		popupCamera = PopupPanel.gameObject.GetRelevantCameraByHierarchy();
		
		if (null != CloseButton)
			CloseButton.SetPopupType(popupDeclaration.PopupType);
		
		if (null != InfoButton)
			InfoButton.SetPopupType(popupDeclaration.PopupType);
		
		prepareDialog();

		if (null != Fade)
			Fade.gameObject.SetActive(FadeEffect);		
	}

	public virtual void Show()
	{
		NGUITools.SetActive(PopupPanel.gameObject, true);
	}

	public virtual void Hide()
	{
		NGUITools.SetActive(PopupPanel.gameObject, false);
	}

	public virtual Coroutine ShowWithAnimation()
	{
		return Singleton<SyncCode>.Instance.StartCoroutine(showWithAnimation());
	}

	public virtual Coroutine HideWithAnimation()
	{
		return Singleton<SyncCode>.Instance.StartCoroutine(hideWithAnimation());
	}
	
	/// <summary>
	/// Re-centres the strips around the body using integer halves: body 200 and title 40 give title
	/// y 100 + 16 + 20 = 136, and bottom 30 gives y -100 - 5 - 15 = -120. Both positions get z 0,
	/// then the collider and child anchors are refreshed to match.
	/// </summary>
	public void SetBodyHeigth(int heigth)
	{
		BodyArea.height = heigth;
		TitleArea.transform.localPosition = new Vector3(TitleArea.transform.localPosition.x, 
		                                                (BodyArea.height / 2) + TITLE_SPACE + (TitleArea.height / 2));
		BottomArea.transform.localPosition = new Vector3(BottomArea.transform.localPosition.x, 
		                                                 -(BodyArea.height / 2) - BOTTOM_SPACE - (BottomArea.height / 2));
		refreshPopupCollider();
		RefreshAnchors();
	}

	public int GetBodyHeigth()
	{
		return BodyArea.height;
	}

	public void RefreshAnchors()
	{
		// SendMessage calls each child UIAnchor's Update at once, so anchored children follow the
		// new sizes immediately.
		var anchorsList = new List<UIAnchor>();
		anchorsList.AddRange(TitleArea.GetComponentsInChildren<UIAnchor>());
		anchorsList.AddRange(BodyArea.GetComponentsInChildren<UIAnchor>());
		anchorsList.AddRange(BottomArea.GetComponentsInChildren<UIAnchor>());
		
		foreach (var anchor in anchorsList)
			anchor.SendMessage("Update");
	}

	/// <summary>
	/// Recomputes the widget anchors of the three strips and of the close area once it exists.
	/// </summary>
	private void resetAnchors()
	{
		TitleArea.ResetAnchors();
		TitleArea.UpdateAnchors();

		BodyArea.ResetAnchors();
		BodyArea.UpdateAnchors();

		BottomArea.ResetAnchors();
		BottomArea.UpdateAnchors();

		if (closePopupAreaWidget != null)
		{
			closePopupAreaWidget.ResetAnchors();
			closePopupAreaWidget.UpdateAnchors();
		}
	}

	private IEnumerator showWithAnimation()
	{
		// The popup object's own UIPanel, not necessarily PopupPanel, is made transparent so
		// nothing shows before the fade-in.
		gameObject.GetComponent<UIPanel>().alpha = 0;
		NGUITools.SetActive(PopupPanel.gameObject, true);

		// Anchors are reset, then one frame passes so the layout settles before the tweens start.
		resetAnchors();
		yield return null;

		// Fades the popup object to alpha 1 over 0.2 s together with a scenario holding a 0.09 s
		// scale to 1.13 and a 0.06 s scale back to 1.
		yield return Singleton<SyncCode>.Instance.WaitOperations(
			new CompositeItem(
				new AlphaTween(gameObject, 1f, 0.2f, EaseType.CubicIn),
				new SyncScenario(
					new ScaleTween(gameObject, new Vector3(1.13f, 1.13f, 1.13f), 0.09f, EaseType.Linear),
					new ScaleTween(gameObject, new Vector3(1f, 1f, 1f), 0.06f, EaseType.Linear)
					)
				).PlayAndReturnSelf()
			);
	}
	
	private IEnumerator hideWithAnimation()
	{
		// Alpha only falls to 0.55; PopupPanel is switched off once the tweens finish.
		yield return Singleton<SyncCode>.Instance.WaitOperations(
			new CompositeItem(
				new AlphaTween(gameObject, 0.55f, 0.2f, EaseType.CubicIn),
				new SyncScenario(
					new ScaleTween(gameObject, new Vector3(1.11f, 1.11f, 1.11f), 0.09f, EaseType.Linear),
					new ScaleTween(gameObject, new Vector3(1f, 1f, 1f), 0.06f, EaseType.Linear)
					)
				).PlayAndReturnSelf()
			);
		NGUITools.SetActive(PopupPanel.gameObject, false);
	}
	
	/// <summary>
	/// Widths are anchored before SetBodyHeigth lays out the strips, and resetAnchors runs last so
	/// the close area created here is included.
	/// </summary>
	private void prepareDialog()
	{			
		stretchWidthOnPanel(TitleArea);
		stretchWidthOnPanel(BodyArea);
		stretchWidthOnPanel(BottomArea);
		
		SetBodyHeigth(BodyArea.height);
		
		// verticalOffset becomes the popup's local y, and z is set to 0.
		gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, verticalOffset);

		if (null != Fade)
			stretchOnPanel(Fade.Sprite);

		createPopupCloseArea();
		resetAnchors();
	}

	/// <summary>
	/// Adds a sibling of the body holding a PopupCloseButton for this popup's Type, stretched over
	/// the whole camera at depth -10, below widgets of higher depth. Its box collider resizes with
	/// the widget, so a tap landing on it closes the popup. Each call adds another such object.
	/// </summary>
	private void createPopupCloseArea()
	{
		var popupCloseArea = BodyArea.transform.parent.AppendObject<PopupCloseButton>("ClosePopupAreaCollider");
		popupCloseArea.SetPopupType(Type);
		popupCloseArea.gameObject.AddComponent<BoxCollider>();
		closePopupAreaWidget = popupCloseArea.gameObject.AddComponent<UIWidget>();
		closePopupAreaWidget.depth = -10;
		stretchOnPanel(closePopupAreaWidget);
		closePopupAreaWidget.autoResizeBoxCollider = true;
	}

	private void stretchOnPanel(UIWidget widget)
	{
		stretchWidthOnPanel(widget);

		// Relative values 1 and 0 pin the top and bottom edges to the camera's top and bottom with
		// no pixel offset.
		widget.topAnchor.Set(popupCamera.transform, 1, 0);
		widget.bottomAnchor.Set(popupCamera.transform, 0, 0);
	}

	private void stretchWidthOnPanel(UIWidget widget)
	{
		// Left and right edges follow the camera's edges. OnStart computes anchors once rather
		// than every frame, so later size changes need resetAnchors.
		widget.leftAnchor.Set(popupCamera.transform, 0, 0);
		widget.rightAnchor.Set(popupCamera.transform, 1, 0);
		widget.updateAnchors = UIRect.AnchorUpdate.OnStart;
	}
	
	/// <summary>
	/// Sizes the body's box collider to span all three strips plus both gaps, for example 40 + 16 +
	/// 200 + 5 + 30 = 291 with the heights above. A collider is added the first time if the body
	/// has none.
	/// </summary>
	private void refreshPopupCollider()
	{
		var collider = BodyArea.GetComponent<BoxCollider>();
		if (null == collider)
			collider = BodyArea.gameObject.AddComponent<BoxCollider>();
		collider.size = new Vector3(BodyArea.width, TitleArea.height + TITLE_SPACE + BodyArea.height + BOTTOM_SPACE + BottomArea.height);
	}
	
	private void checkUnityFields()
	{
		// An empty type skips the remaining checks, so missing areas then go unreported.
		if (Type == null || string.Empty == Type)
		{
			DebugController.LogError("Popup fatal error! 'Type' field is empty");
			return;
		}
		
		if (null == TitleArea)
			DebugController.LogError("Popup fatal error! " + Type + " popup - 'TitleArea' field is empty");
		
		if (null == BodyArea)
			DebugController.LogError("Popup fatal error! " + Type + " popup - 'BodyArea' field is empty");
		
		if (null == BottomArea)
			DebugController.LogError("Popup fatal error! " + Type + " popup - 'BottomArea' field is empty");
		
		if (null == PopupPanel)
			DebugController.LogError("Popup fatal error! " + Type + " popup - 'PopupPanel' field is empty");
	}
}
