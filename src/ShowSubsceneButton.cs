/*
 * Base for buttons that open a popup subscene named and fed by the subclass. On open, input is
 * blocked, the context is sent and the animatable buttons stop. NeedHide then fades out over 0.3
 * s, and input unblocks once the show completes. OnClose, handed to popups through the contexts,
 * reverts the buttons, fades NeedHide back in and re-animates them.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using Assets.Scripts.Scenes.ExternalStartScreenScene;
using UnityEngine;

public abstract class ShowSubsceneButton : MonoBehaviour
{
	public List<GameObject> NeedHide;
	public List<AnimatableButton> AnimatableButtons;

	protected abstract string SubsceneName { get; }
	protected abstract object CreateContext();

	public void OnClick()
	{
		StartCoroutine(showCoroutine());
	}

	protected void OnClose()
	{
		// Started on the SyncCode singleton, so the close sequence does not depend on this object
		// staying active.
		Singleton<SyncCode>.Instance.StartCoroutine(onCloseCoroutine());
	}

	private IEnumerator showCoroutine()
	{
		Singleton<InteractiveUIManager>.Instance.BlockUI();
		// The show coroutine is created here but is awaited only after the fade-out.
		var coroutine = Singleton<SubsceneManager>.Instance.UpdateView(SubsceneViewActionType.SHOW, SubsceneName);
        Singleton<SubsceneManager>.Instance.FireSubsceneEvent("ChangeOnClose", CreateContext(),
			SubsceneName);
		foreach (var animatableButton in AnimatableButtons)
			animatableButton.Stop();

	    yield return this.WaitOperations(NeedHide.PlayAndReturnSelf(new AlphaTween(0f, 0.3f)));
	    yield return coroutine;
		Singleton<InteractiveUIManager>.Instance.UnblockUI();
	}

	private IEnumerator onCloseCoroutine()
	{
		foreach (var animatableButton in AnimatableButtons)
			animatableButton.RevertChanges();

		yield return Singleton<SyncCode>.Instance.WaitOperations(NeedHide.PlayAndReturnSelf(new AlphaTween(1f, 0.3f)));

		foreach (var animatableButton in AnimatableButtons)
			animatableButton.AnimateIfNeed();
	}
}
