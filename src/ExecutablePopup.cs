using System;
using System.Collections;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using UnityEngine;

/// <summary>
/// A popup run as an operation: Show fades it in and returns it, and it is complete once Close has
/// faded it out and run its completion coroutine. The closing runs on SyncCode, so it goes on
/// after the popup is deactivated.
/// </summary>
public class ExecutablePopup : MonoBehaviour, ISyncOperation
{
    private const float _DURATION = 0.2f;

    private bool _complete = true;

    public bool IsComplete()
    {
        return _complete;
    }

    /// <summary>
    /// The action runs once the popup is shown; the popup waits for what it returns.
    /// </summary>
    public virtual ISyncOperation Show(Func<YieldInstruction> action = null)
    {
        _complete = false;
        gameObject.SetActive(true);
        AlphaTween.Play(gameObject, 0);
        Singleton<SyncCode>.Instance.StartCoroutine(show(action));
        return this;
    }

    /// <summary>
    /// Starts closing at the call; the enumerator returned waits for the end. The action runs
    /// first; once the popup is hidden it waits for the coroutine (already running).
    /// </summary>
    public IEnumerator Close(Func<YieldInstruction> action = null, Coroutine onCompleteCoroutine = null)
    {
        Singleton<SyncCode>.Instance.StartCoroutine(close(action, onCompleteCoroutine));
        return waitClosed();
    }

    private IEnumerator show(Func<YieldInstruction> action)
    {
        yield return Singleton<SyncCode>.Instance.WaitOperations(AlphaTween.Play(gameObject, 1, _DURATION));
        if (action != null)
            yield return action();
    }

    private IEnumerator close(Func<YieldInstruction> action, Coroutine onCompleteCoroutine)
    {
        if (action != null)
            yield return action();
        yield return Singleton<SyncCode>.Instance.WaitOperations(AlphaTween.Play(gameObject, 0, _DURATION));
        gameObject.SetActive(false);
        if (onCompleteCoroutine != null)
            yield return onCompleteCoroutine;
        _complete = true;
    }

    private IEnumerator waitClosed()
    {
        while (!_complete)
            yield return null;
    }
}
