/*
 * Base for a scene's controller component with a typed context. The public ISceneController
 * methods cast the untyped context to TContext and forward it to the abstract hooks that a
 * concrete scene implements. Dependent subscenes combine the scene's own list with those of every
 * external scene that ExternalScenesManager currently has loaded. ChangeState runs the
 * before-hook, stores the new state, then runs the after-hook. By default, switching to
 * BackgroundMode hides the tagged UI and switching to ActiveMode shows it.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using UnityEngine;

public abstract class SceneController<TContext> : MonoBehaviour, ISceneController where TContext : class
{
    /// <summary>
    /// Set only by ChangeState, between the before-hook and the after-hook.
    /// </summary>
    protected SceneState state;

    #region Init / Release

    protected SceneController()
    {
    }

    protected virtual void Awake()
    {
    }

    protected virtual void Start()
    {
    }
    #endregion

    public abstract string GetSceneName();

    public IEnumerator ChangeState(SceneState newState)
    {
        // The hooks run on SyncCode's object, so stopping this component's coroutines does not cut
        // a state change short.
        yield return SyncCode.Instance.StartCoroutine(OnBeforeSceneStateChange(newState));
        state = newState;
        yield return SyncCode.Instance.StartCoroutine(OnAfterSceneStateChange());
    }

    public List<string> GetDependentScenes()
    {
        return getExternalScenes();
    }

    public List<Subscene> GetDependentLocalSubscenes()
    {
        List<Subscene> subscenes = new List<Subscene>();
        subscenes.AddRange(getSubscenes());

        // Depends on which external scenes are loaded at the moment of the call. Call it after
        // LoadExternalScenes to get the full set.
        List<IExternalSceneController> externalScenes = ExternalScenesManager.Instance.GetExternalScenes();
        foreach (IExternalSceneController externalScene in externalScenes)
        {
            subscenes.AddRange(externalScene.GetSubscenes());
        }
        return subscenes;
    }

    public List<string> GetDependentExternalSubscenes()
    {
        List<string> externalSubscenes = new List<string>();
        externalSubscenes.AddRange(getExternalSubscenes());

        List<IExternalSceneController> externalScenes = ExternalScenesManager.Instance.GetExternalScenes();
        foreach (IExternalSceneController externalScene in externalScenes)
        {
            externalSubscenes.AddRange(externalScene.GetExternalSubscenes());
        }

        return externalSubscenes;
    }

    public object GetSceneContext()
    {
        return getSceneContext();
    }

    public IEnumerator OnSceneReady(object context)
    {
        // The cast with as gives null for a context of the wrong type, so the hook sees null both
        // when no context is given and when it has the wrong type. This hook runs on this
        // component.
        yield return StartCoroutine(onSceneReady(context == null ? null : context as TContext));
    }

    public IEnumerator OnBeforeSceneShow(object context)
    {
        yield return StartCoroutine(onBeforeSceneShow(context == null ? null : context as TContext));
    }

    public IEnumerator OnAfterSceneShow(object context)
    {
        // Unlike the ready and before-show hooks, this one runs on SyncCode's object rather than
        // on this component.
        yield return SyncCode.Instance.StartCoroutine(onAfterSceneShow(context == null ? null : context as TContext));
    }

    public IEnumerator OnBeforeSceneUnload(string newScenName)
    {
        // Runs on SyncCode's object, so it is not started on this component, whose scene is about
        // to be left.
        yield return SyncCode.Instance.StartCoroutine(onBeforeSceneUnload(newScenName));
    }

    protected abstract List<string> getExternalScenes();

    protected abstract List<Subscene> getSubscenes();

    protected abstract List<string> getExternalSubscenes();

    protected abstract TContext getSceneContext();

    protected abstract IEnumerator onSceneReady(TContext context);

    protected abstract IEnumerator onBeforeSceneShow(TContext context);

    protected abstract IEnumerator onAfterSceneShow(TContext context);

    protected abstract IEnumerator onBeforeSceneUnload(string newScenName);

    protected virtual IEnumerator OnBeforeSceneStateChange(SceneState newState)
    {
        switch (newState)
        {
            case SceneState.BackgroundMode:
                // The fade coroutine is returned directly to the caller for BackgroundMode and
                // ActiveMode.
                return hideUI();
            case SceneState.ActiveMode:
                return showUI();
        }

        return null;
    }

    protected virtual IEnumerator OnAfterSceneStateChange()
    {
        yield return null;
    }

    private IEnumerator showUI()
    {
        // Showing fades in the first-plane menu before the background UI, and hiding does the
        // reverse. Each tag group gets the same float argument in both directions.
        yield return ArgoTagManager.ChangeVisibilityForObjectsWithTag<FirstPlaneMenuObjectTag>(true, 0.1f);
        yield return ArgoTagManager.ChangeVisibilityForObjectsWithTag<BgPlaneUIObjectTag>(true, 0.3f);
    }

    private IEnumerator hideUI()
    {
        yield return ArgoTagManager.ChangeVisibilityForObjectsWithTag<BgPlaneUIObjectTag>(false, 0.3f);
        yield return ArgoTagManager.ChangeVisibilityForObjectsWithTag<FirstPlaneMenuObjectTag>(false, 0.1f);
    }
}
