/*
 * Static tween sequences for showing and hiding a popup made of a fade panel and a content panel,
 * with an optional shadow object. Each public method returns a Coroutine hosted on the SyncCode
 * singleton, so callers can yield on it and deactivating the popup does not stop it. The plain
 * variants pass a null shadow to their WithShadow counterparts. Hide sequences deactivate the
 * popup object at the end, and show sequences activate it before tweening.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.ArgoFramework.Scripts.Core.Singletons;

public class PopupAnimationUtil
{
	public static Coroutine ProcessStandartShowAnimation(GameObject popup, UIPanel fade, UIPanel content, 
	                                                     Vector3? startContentScale = null, 
	                                                     float? fadeDuration = null, float? scaleDuration = null)
	{
		return ProcessStandartShowAnimationWithShadow(popup, fade, content, null, startContentScale, fadeDuration, scaleDuration);
	}

	public static Coroutine ProcessStandartShowAnimationWithShadow(GameObject popup, UIPanel fade, UIPanel content, 
	                                                               GameObject shadow, 
	                                                               Vector3? startContentScale = null, 
	                                                               float? fadeDuration = null, float? scaleDuration = null)
	{
		// Unset arguments fall back to a start scale of 1.3, a 0.2 s fade and a 0.1 s scale.
		startContentScale = startContentScale ?? new Vector3(1.3f, 1.3f, 1.3f);
		fadeDuration = fadeDuration ?? 0.2f;
		scaleDuration = scaleDuration ?? 0.1f;
		
		// The fade appears at full opacity at once; only the content tweens in.
		fade.alpha = 1f;
		content.alpha = 0f;
		
		popup.SetActive(true);
		if (null != shadow)
			shadow.transform.localPosition = new Vector3(0, 0, 0);
		
		content.transform.localScale = startContentScale.Value;
		// Returns the WaitOperations coroutine directly; it ends when the content has reached
		// alpha 1 and scale 1.
		return Singleton<SyncCode>.Instance.WaitOperations(
			AlphaTween.Play(content.gameObject, 1f, fadeDuration.Value, EaseType.Linear),
			ScaleTween.Play(content.gameObject, new Vector3(1f, 1f, 1f), scaleDuration.Value, EaseType.Linear)
			);
	}

	public static Coroutine ProcessStandartHideAnimation(GameObject popup, UIPanel fade, UIPanel content, 
	                                                     Vector3? endContentScale = null,
	                                                     float? fadeDuration = null, float? scaleDuration = null)
	{
		return Singleton<SyncCode>.Instance.StartCoroutine(processStandartHideAnimationCoroutine(popup, fade, content, 
		                                                                                         endContentScale, 
		                                                                                         fadeDuration, scaleDuration));
	}
	
	private static IEnumerator processStandartHideAnimationCoroutine(GameObject popup, UIPanel fade, UIPanel content, 
	                                                                 Vector3? endContentScale = null,
	                                                                 float? fadeDuration = null, float? scaleDuration = null)
	{
		// Hide defaults are a growth to 1.3, 0.1 s fades and a 0.1 s scale.
		endContentScale = endContentScale ?? new Vector3(1.3f, 1.3f, 1.3f);
		fadeDuration = fadeDuration ?? 0.1f;
		scaleDuration = scaleDuration ?? 0.1f;
		
		// Fade and content fade out together while the content grows; the popup is deactivated
		// only after all three finish.
		yield return Singleton<SyncCode>.Instance.WaitOperations(
			AlphaTween.Play(fade.gameObject, 0f, fadeDuration.Value, EaseType.Linear),
			AlphaTween.Play(content.gameObject, 0f, fadeDuration.Value, EaseType.Linear),
			ScaleTween.Play(content.gameObject, endContentScale.Value, scaleDuration.Value, EaseType.Linear)
			);
		
		popup.SetActive(false);
	}

	public static Coroutine ProcessMoveUpHideAnimation(GameObject popup, UIPanel fade, UIPanel content, bool instantHideFade = false)
	{
		return ProcessMoveUpHideAnimationWithShadow(popup, fade, content, null, instantHideFade);
	}

	public static Coroutine ProcessMoveUpHideAnimationWithShadow(GameObject popup, UIPanel fade, UIPanel content, GameObject shadow, bool instantHideFade = false)
	{
		return Singleton<SyncCode>.Instance.StartCoroutine(processMoveUpHideAnimationCoroutineWithShadow(popup, fade, content, shadow, instantHideFade));
	}
	
	private static IEnumerator processMoveUpHideAnimationCoroutineWithShadow(GameObject popup, UIPanel fade, UIPanel content, GameObject shadow, bool instantHideFade)
	{
		// The content's position is kept so it can be restored after the content leaves the
		// screen.
		Vector3 contentPos = content.transform.localPosition;
		if (null != shadow)
		{
			// The shadow tween is not awaited; it runs alongside the content's 0.3 s dip toward
			// (0, -10, 0).
			MoveTween.Play(shadow.gameObject, new Vector3(0, 5, 0), 0.2f, EaseType.ExpoIn, TweenSpace.Local);
			
			yield return Singleton<SyncCode>.Instance.WaitOperations(
				MoveTween.Play(content.gameObject, new Vector3(0, -10, 0), 0.3f, EaseType.ExpoIn, TweenSpace.Local)
				);
			
			// The shadow's lift and fade-out also run unawaited, overlapping the fly-off below.
			MoveTween.Play(shadow.gameObject, new Vector3(0, 90, 0), 0.2f, EaseType.ExpoIn, TweenSpace.Local);
			AlphaTween.Play(shadow.gameObject, 0, 0.2f, EaseType.Linear);
		}
		else
		{
			// Without a shadow the dip takes 0.4 s instead of 0.3 s.
			yield return Singleton<SyncCode>.Instance.WaitOperations(
				MoveTween.Play(
				content.gameObject, new Vector3(0f, -10f, 0f), 0.4f, EaseType.ExpoIn, TweenSpace.Local)
				);
		}

		// The fade clears in 0.01 s when instantHideFade is set, otherwise in 0.5 s, while the
		// content flies up to Screen.height in 0.4 s; both are awaited.
		yield return Singleton<SyncCode>.Instance.WaitOperations(
			AlphaTween.Play(fade.gameObject, 0f, instantHideFade ? 0.01f : 0.5f, EaseType.Linear),
			MoveTween.Play(content.gameObject, new Vector3(0, Screen.height, 0), 0.4f, EaseType.ExpoIn, TweenSpace.Local)
			);
		
		// Resetting position and alpha after deactivation leaves the content hidden in place for
		// the next show.
		popup.SetActive(false);
		content.transform.localPosition = contentPos;
		content.alpha = 0;
	}
	
	public static Coroutine processMoveDownShowAnimation(GameObject popup, UIPanel fade, UIPanel content, bool instantHideFade = false, bool processFade = true)
	{
		return processMoveDownShowAnimationWithShodow(popup, fade, content, null, instantHideFade, processFade);
	}

	public static Coroutine processMoveDownShowAnimationWithShodow(GameObject popup, UIPanel fade, UIPanel content, GameObject shadow, bool instantHideFade = false, bool processFade = true)
	{
		return Singleton<SyncCode>.Instance.StartCoroutine(processMoveDownShowAnimationCoroutineWithShodow(popup, fade, content, shadow, instantHideFade, processFade));
	}

	private static IEnumerator processMoveDownShowAnimationCoroutineWithShodow(GameObject popup, UIPanel fade, UIPanel content, GameObject shadow, bool instantHideFade, bool processFade = true)
	{
		// Content stays transparent until it has been moved off-screen, then becomes opaque just
		// before the popup is activated.
		content.alpha = 0;
		if (null != shadow)
		{
			// The shadow drops from y 90 to 0 over 0.2 s and turns opaque in 0.01 s, both
			// unawaited.
			shadow.transform.localPosition = new Vector3(0, 90, 0);
			MoveTween.Play(shadow.gameObject, new Vector3(0, 0, 0), 0.2f, EaseType.ExpoOut, TweenSpace.Local);
			AlphaTween.Play(shadow, 1, 0.01f, EaseType.Linear);
		}
		
		// Without processFade the fade is hidden and fadeTween stays null.
		if (!processFade)
			fade.alpha = 0;
		
		content.transform.localPosition = new Vector3(0, Screen.height, 0);
		content.alpha = 1;
		popup.SetActive(true);
		
		SimulateScenarioItem fadeTween = null;
		
		// The fade tween to 0.85 starts unawaited so it runs during the content's drop;
		// instantHideFade shortens it to 0.01 s.
		if (processFade)
			fadeTween = AlphaTween.Play(fade.gameObject, 0.85f, instantHideFade ? 0.01f : 0.5f, EaseType.Linear);
		
		// Content falls from Screen.height past its rest point to y -40 in 0.4 s, then settles at
		// 0 in 0.1 s, giving a small bounce.
		yield return Singleton<SyncCode>.Instance.WaitOperations(
			MoveTween.Play(content.gameObject, new Vector3(0, -40, 0), 0.4f, EaseType.ExpoIn, TweenSpace.Local)
			);
		
		yield return Singleton<SyncCode>.Instance.WaitOperations(
			MoveTween.Play(content.gameObject, new Vector3(0, 0, 0), 0.1f, EaseType.Linear, TweenSpace.Local)
			);
		
		// The fade is awaited last, so with the default 0.5 s fade the coroutine ends about when
		// the 0.4 + 0.1 s movement does.
		yield return Singleton<SyncCode>.Instance.WaitOperations(
			fadeTween
			);
	}
}
