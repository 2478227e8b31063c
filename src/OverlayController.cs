/*
 * Fades the Content rect in and out over 0.1 seconds through coroutines that callers can wait on.
 * IsShowing flips at the start of each fade, so it reports the target state while a fade is still
 * running.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using UnityEngine;


public class OverlayController : MonoBehaviour
{
    public UIRect Content;

    private bool isShowing;
    public bool IsShowing
    {
        get
        {
            return isShowing;
        }
    }
    
    public Coroutine Show()
    {
        return StartCoroutine(showCoroutine());
    }

    public Coroutine Hide()
    {
        return StartCoroutine(hideCoroutine());
    }

    IEnumerator showCoroutine()
    {
        isShowing = true;
        Content.gameObject.SetActive(true);
        // Alpha starts at 0 so the fade-in begins from fully transparent.
        Content.alpha = 0;
        yield return
            this.WaitOperations(new AlphaTween(Content, 1, .1f).PlayAndReturnSelf());
    }

    IEnumerator hideCoroutine()
    {
            isShowing = false;
        
        yield return
            this.WaitOperations(
            new AlphaTween(Content, 0, .1f).PlayAndReturnSelf());
        // Deactivated only after the fade-out completes.
        Content.gameObject.SetActive(false);
    }
}
