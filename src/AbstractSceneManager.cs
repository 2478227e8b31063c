/*
 * Runs scene changes as coroutines on this component. BeforeLoadScene waits for a running load,
 * takes the loading flag and lets the current controller prepare to unload. load wraps the
 * engine's level load in the strategy's hooks, updates the name history and the context map, finds
 * the new controller and takes it through ready, show and after-show, raising a global lifecycle
 * event after each step. UnLoadAll tears down overlay scenes and subscenes without touching the
 * history.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Events.Impl.GlobalEvents;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using ArgoFramework;
using UnityEngine;

/// <summary>
/// Loads Unity scenes one at a time, keeps the history of scene names with the context each was
/// loaded with, and runs the scene controller's lifecycle together with its overlay scenes and
/// subscenes. A second load waits in BeforeLoadScene until the running one ends.
/// </summary>
public class AbstractSceneManager : MonoBehaviour
{
    /// <summary>
    /// The last entry is the current scene and the one before it is the previous scene; back loads
    /// pop the last entry, so the list works as a stack.
    /// </summary>
    private readonly List<string> history = new List<string>();
    private readonly Dictionary<string, object> lastContexts = new Dictionary<string, object>();
    private ISceneController current;
    /// <summary>
    /// This flag is the only guard between loads. It is released at the end of load, when no
    /// controller is found, or when LoadPreviousScene has no previous scene.
    /// </summary>
    private bool loading;

    /// <summary>
    /// A null name means the previous scene.
    /// </summary>
    public Coroutine BeforeLoadScene(string sceneName)
    {
        return StartCoroutine(beforeLoadScene(sceneName ?? GetPreviousSceneName()));
    }

    public Coroutine LoadScene(string sceneName, object context, SceneLoaderStrategy strategy, bool showByEvent)
    {
        return StartCoroutine(load(sceneName, context, strategy, showByEvent, false));
    }

    /// <summary>
    /// Without a context the previous scene gets the one it was last loaded with.
    /// </summary>
    public Coroutine LoadPreviousScene(object context, SceneLoaderStrategy strategy, bool showByEvent)
    {
        var previous = GetPreviousSceneName();
        // With fewer than two history entries there is nowhere to go back to, so the flag is
        // released here because a preceding BeforeLoadScene may already hold it.
        if (previous == null)
        {
            loading = false;
            return null;
        }
        // Example: history [Menu, Shop] with a null context reloads Menu with the context it was
        // last loaded with and leaves [Menu].
        return StartCoroutine(load(previous, context ?? GetSceneLastContext(previous), strategy, showByEvent, true));
    }

    /// <summary>
    /// Drops the current scene's subscenes and overlay scenes; the history is kept.
    /// </summary>
    public Coroutine UnLoadAll()
    {
        return StartCoroutine(unLoadAll());
    }

    public Coroutine SetCurrentSceneState(SceneState state)
    {
        return current == null ? null : StartCoroutine(current.ChangeState(state));
    }

    public object GetSceneLastContext(string sceneName)
    {
        object context;
        lastContexts.TryGetValue(sceneName, out context);
        return context;
    }

    public object GetCurrentSceneContext()
    {
        return GetCurrentSceneName() == null ? null : GetSceneLastContext(GetCurrentSceneName());
    }

    public int GetSceneDepth()
    {
        return history.Count;
    }

    public string GetCurrentSceneName()
    {
        return history.Count > 0 ? history[history.Count - 1] : null;
    }

    public string GetPreviousSceneName()
    {
        return history.Count > 1 ? history[history.Count - 2] : null;
    }

    public void Clear()
    {
        history.Clear();
    }

    private IEnumerator beforeLoadScene(string sceneName)
    {
        // Nothing yields between leaving this loop and taking the flag, so two waiters cannot both
        // pass in the same frame.
        while (loading)
            yield return null;
        loading = true;

        if (current != null)
            yield return StartCoroutine(current.OnBeforeSceneUnload(sceneName));
    }

    private IEnumerator load(string sceneName, object context, SceneLoaderStrategy strategy, bool showByEvent, bool back)
    {
        loading = true;
        yield return StartCoroutine(strategy.BeforeLoad());

        // This is read before current is cleared, so ON_AFTER_SCENE_DELETE is skipped when there
        // was no controller, as on the first load or after UnLoadAll.
        var hadScene = current != null;
        current = null;
        yield return Application.LoadLevelAsync(sceneName);
        if (hadScene)
            raise(SceneLifeCycleEventType.ON_AFTER_SCENE_DELETE);

        // Back loads drop the last entry without checking its name, and forward loads push only a
        // name that differs from the current one. Example: [A, B] loading B stays [A, B], while
        // loading C gives [A, B, C].
        if (back)
            history.RemoveAt(history.Count - 1);
        else if (GetCurrentSceneName() != sceneName)
            history.Add(sceneName);
        lastContexts[sceneName] = context;

        current = findController(sceneName);
        // By this point the history and the context already name the new scene, but no ready or
        // show step and no event follows.
        if (current == null)
        {
            DebugController.LogError("AbstractSceneManager: no ISceneController for scene " + sceneName);
            loading = false;
            yield break;
        }

        // Overlay scenes come first: the subscene lists and the scene's hooks use them.
        var externalScenes = Singleton<ExternalScenesManager>.Instance.GetExternalScenes();
        yield return StartCoroutine(Singleton<ExternalScenesManager>.Instance.LoadExternalScenes(current.GetDependentScenes()));
        // Only overlay scenes that were absent before this load get OnSceneReady, so scenes kept
        // from before are not readied twice.
        foreach (var externalScene in Singleton<ExternalScenesManager>.Instance.GetExternalScenes())
            if (!externalScenes.Contains(externalScene))
                yield return StartCoroutine(externalScene.OnSceneReady());

        Singleton<SubsceneManager>.Instance.LoadSubscenes(current.GetDependentLocalSubscenes(), current.GetDependentExternalSubscenes());

        yield return StartCoroutine(current.OnSceneReady(context));
        raise(SceneLifeCycleEventType.ON_SCENE_READY);

        // Shown by event: the cover stays until someone raises ON_BEFORE_SCENE_SHOW.
        var shown = !showByEvent;
        // Listening starts before OnBeforeSceneShow, so an event raised from inside that hook
        // already ends the wait.
        var listener = new GlobalGameEventListener<SceneLifeCycleEvent>(e => shown |= e.GetEventType() == SceneLifeCycleEventType.ON_BEFORE_SCENE_SHOW);
        listener.StartListening();
        yield return StartCoroutine(current.OnBeforeSceneShow(context));
        // There is no timeout: in by-event mode the load and its flag stay held until some code
        // raises the event.
        while (!shown)
            yield return null;
        listener.StopListening();
        if (!showByEvent)
            raise(SceneLifeCycleEventType.ON_BEFORE_SCENE_SHOW);

        yield return StartCoroutine(strategy.AfterLoad());
        yield return StartCoroutine(current.OnAfterSceneShow(context));
        raise(SceneLifeCycleEventType.ON_AFTER_SCENE_SHOW);
        loading = false;
    }

    private IEnumerator unLoadAll()
    {
        if (current != null)
            yield return StartCoroutine(current.OnBeforeSceneUnload(GetCurrentSceneName()));
        current = null;
        Singleton<SubsceneManager>.Instance.UnloadSubscenes();
        yield return StartCoroutine(Singleton<ExternalScenesManager>.Instance.UnloadExternalScenes());
    }

    private static ISceneController findController(string sceneName)
    {
        foreach (var behaviour in FindObjectsOfType(typeof(MonoBehaviour)))
        {
            var controller = behaviour as ISceneController;
            if (controller != null && controller.GetSceneName() == sceneName)
                return controller;
        }
        return null;
    }

    private static void raise(SceneLifeCycleEventType eventType)
    {
        GlobalEventManager.Instance.Raise(new SceneLifeCycleEvent(eventType));
    }
}
