using System.Collections;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Events.Impl.GlobalEvents;
using UnityEngine;

/// <summary>
/// Base for an overlay scene, on the model of SceneController: the untyped context is cast to
/// TContext (another type arrives as null), and showing and hiding raise the open and close events.
/// </summary>
public abstract class ExternalSceneController<TContext> : MonoBehaviour, IExternalSceneController where TContext : class
{
    private bool active;

    public abstract string GetSceneName();

    public List<Subscene> GetSubscenes()
    {
        return getSubscenes();
    }

    public List<string> GetExternalSubscenes()
    {
        return getExternalSubscenes();
    }

    public object GetContext()
    {
        return getSceneContext();
    }

    public IEnumerator OnSceneReady()
    {
        yield return StartCoroutine(onSceneReady());
    }

    public IEnumerator Show(object context)
    {
        raise(ExternalSceneLifeCycleEventType.BEFORE_OPEN);
        active = true;
        yield return StartCoroutine(show(context as TContext));
        raise(ExternalSceneLifeCycleEventType.AFTER_OPEN);
    }

    public IEnumerator Hide(object context)
    {
        raise(ExternalSceneLifeCycleEventType.BEFORE_CLOSE);
        yield return StartCoroutine(hide(context as TContext));
        active = false;
        raise(ExternalSceneLifeCycleEventType.AFTER_CLOSE);
    }

    public bool IsActive()
    {
        return active;
    }

    public GameObject GetSceneObject()
    {
        return gameObject;
    }

    protected abstract List<Subscene> getSubscenes();

    protected abstract List<string> getExternalSubscenes();

    protected abstract TContext getSceneContext();

    protected abstract IEnumerator onSceneReady();

    protected abstract IEnumerator show(TContext context);

    protected abstract IEnumerator hide(TContext context);

    private void raise(ExternalSceneLifeCycleEventType eventType)
    {
        GlobalEventManager.Instance.Raise(new ExternalSceneLifeCycleEvent(GetSceneName(), eventType));
    }
}
