/*
 * Public entry point for scene navigation. It wraps AbstractSceneManager, which Init adds as a
 * component, and picks a loader strategy for each load. A load first lets AbstractSceneManager
 * prepare and refreshes a screenshot if the current scene is a substrate scene. It then loads with
 * a strategy chosen by whether the current and target scenes are substrate or substrate-dependant.
 * A foreground external scene is shown after the current scene is put into BackgroundMode, and
 * hidden before the current scene is returned to ActiveMode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using ArgoFramework;
using UnityEngine;

public class SceneManager : Singleton<SceneManager>
{
    /// <summary>
    /// Added in Init. History, state and context queries are all forwarded to it.
    /// </summary>
    private AbstractSceneManager AbstractSceneManager;
    /// <summary>
    /// Last capture taken while leaving a substrate scene. It is the same texture ScreenshotMaker
    /// reuses, so the next capture overwrites its pixels.
    /// </summary>
    private Texture2D SubstrateSceneScreenshot;
    private List<string> SubstrateScenes = new List<string>();
    private string[] SubstrateDependantScenes = new string[0];

    #region Init / Release

    protected SceneManager()
    {
    }

    //инит при запуске DontDestroy сцены
    protected override void Init(GameObject root)
    {
        AbstractSceneManager = gameObject.AddComponent<AbstractSceneManager>();
    }

    #endregion

    public void RegisterSubstrateScenes(string[] scenes)
    {
        // Appended without a duplicate check. Duplicates do not change the result of
        // IsSubstrateScene.
        SubstrateScenes.AddRange(scenes);
    }
    
    public Coroutine LoadScene(string sceneName)
    {
        return LoadScene(sceneName, null, false);
    }

    public Coroutine LoadScene(string sceneName, object context)
    {
        return LoadScene(sceneName, context, false);
    }

    public Coroutine LoadSceneAndShowByEvent(string sceneName)
    {
        return LoadScene(sceneName, null, true);
    }

    public Coroutine LoadSceneAndShowByEvent(string sceneName, object context)
    {
        return LoadScene(sceneName, context, true);
    }

    public Coroutine LoadPreviousScene()
    {
        return loadPreviousScene(null, false);
    }

    public Coroutine LoadPreviousScene(object context)
    {
        return loadPreviousScene(context, false);
    }

    public Coroutine LoadPreviousSceneAndShowByEvent()
    {
        return loadPreviousScene(null, true);
    }

    public Coroutine LoadPreviousSceneAndShowByEvent(object context)
    {
        return loadPreviousScene(context, true);
    }

    public Coroutine FullReloadCurrentScene()
    {
        // Reloads the current scene with the context it was last loaded with, and not shown by
        // event.
        return StartCoroutine(fullReloadCoroutine());
    }

    public Coroutine SetCurrentSceneState(SceneState newState)
    {
        return AbstractSceneManager.SetCurrentSceneState(newState);
    }

    public object GetSceneLastContext(string sceneName)
    {
        return AbstractSceneManager.GetSceneLastContext(sceneName);
    }

    public Coroutine ShowExternalSceneOnForeground(string externalSceneName, object context)
    {
        // Runs on SyncCode's object rather than on this manager.
        return SyncCode.Instance.StartCoroutine(showExternalSceneOnForegroundCoroutine(externalSceneName, context));
    }

    public Coroutine HideExternalSceneOnForeground(string externalSceneName, object context)
    {
        return SyncCode.Instance.StartCoroutine(hideExternalSceneOnForegroundCoroutine(externalSceneName, context));
    }

    public bool IsSubstrateScene(string sceneName)
    {
        return SubstrateScenes.Contains(sceneName);
    }

    public bool IsSubstrateDependantScene(string sceneName)
    {
        return SubstrateDependantScenes.Contains(sceneName);
    }

    public int GetSceneDepth()
    {
        return AbstractSceneManager.GetSceneDepth();
    }

    public string GetCurrentSceneName()
    {
        return AbstractSceneManager.GetCurrentSceneName();
    }

    public string GetPreviousSceneName()
    {
        return AbstractSceneManager.GetPreviousSceneName();
    }

    public Texture2D GetSubstrateScreenshot()
    {
        return SubstrateSceneScreenshot;
    }

    public Coroutine LoadInitialGameScene(string sceneName, object context)
    {
        return SyncCode.Instance.StartCoroutine(loadInitialGameSceneCoroutine(sceneName, context));
    }

    public void ClearHistory()
    {
        AbstractSceneManager.Clear();
    }
    
    #region Private Methods

    /// <summary>
    /// Every public LoadScene and LoadSceneAndShowByEvent overload ends here. Only the context and
    /// showByEvent differ between them.
    /// </summary>
    private Coroutine LoadScene(string sceneName, object context, bool showByEvent)
    {
        return StartCoroutine(LoadSceneCoroutine(sceneName, context, showByEvent));
    }

    private IEnumerator LoadSceneCoroutine(string sceneName, object context, bool showByEvent)
    {
        // The order matters. BeforeLoadScene runs first, then the screenshot of the scene being
        // left, and only then the strategy choice, which reads the current scene name when that
        // line runs.
        yield return AbstractSceneManager.BeforeLoadScene(sceneName);
        yield return SyncCode.Instance.StartCoroutine(refreshSubstrateScreenshot());
        yield return AbstractSceneManager.LoadScene(sceneName, context, getApropriateLoadingStrategy(GetCurrentSceneName(), sceneName), showByEvent);
    }

    private Coroutine loadPreviousScene(object context, bool showByEvent)
    {
        return StartCoroutine(loadPreviousSceneCoroutine(context, showByEvent));
    }

    private IEnumerator loadPreviousSceneCoroutine(object context, bool showByEvent)
    {
        yield return AbstractSceneManager.BeforeLoadScene(null);
        yield return SyncCode.Instance.StartCoroutine(refreshSubstrateScreenshot());
        // Both names are read as arguments before LoadPreviousScene runs, so the strategy reflects
        // the scenes before the move back.
        yield return AbstractSceneManager.LoadPreviousScene(context, getApropriateLoadingStrategy(GetCurrentSceneName(), GetPreviousSceneName()), showByEvent);
    }

    private IEnumerator fullReloadCoroutine()
    {
        yield return AbstractSceneManager.UnLoadAll();
        yield return LoadScene(GetCurrentSceneName(), AbstractSceneManager.GetCurrentSceneContext());
    }

    private IEnumerator loadInitialGameSceneCoroutine(string sceneName, object context)
    {
        // History is cleared before loading, so the initial scene starts a fresh history.
        AbstractSceneManager.Clear();
        yield return LoadScene(sceneName, context);
    }

    private IEnumerator refreshSubstrateScreenshot()
    {
        // Only when leaving a substrate scene. The old texture reference is dropped and unused
        // assets are freed before capturing.
        if (SubstrateScenes.Contains(GetCurrentSceneName()))
        {
            SubstrateSceneScreenshot = null;
            yield return Resources.UnloadUnusedAssets();
            System.GC.Collect();
            
            // ReadPixels must run after the frame has been rendered, so the capture waits for the
            // end of the frame.
            yield return new WaitForEndOfFrame();
            SubstrateSceneScreenshot = ScreenshotMaker.Instance.GetCamerasScreenshot();
        }
        yield return null;
    }

    private SceneLoaderStrategy getApropriateLoadingStrategy(string curScene, string newScene)
    {
        // The pairs are checked in this order, and the first match wins. Example: current scene
        // substrate and target substrate-dependant gives SubstrateToSubstrateDependant. A scene in
        // neither list on either side gives the default strategy.
        if (IsSubstrateScene(curScene) && IsSubstrateScene(newScene))
        {
            return SceneLoaderStrategyFactory.Instance.GetStrategy<SubstrateToSubstrateSceneLoaderStrategy>();
        }
        if (IsSubstrateScene(curScene) && IsSubstrateDependantScene(newScene))
        {
            return SceneLoaderStrategyFactory.Instance.GetStrategy<SubstrateToSubstrateDependantLoaderStrategy>();
        }
        if (IsSubstrateDependantScene(curScene) && IsSubstrateScene(newScene))
        {
            return SceneLoaderStrategyFactory.Instance.GetStrategy<SubstrateDependantToSubstrateSceneLoaderStrategy>();
        }
        if (IsSubstrateDependantScene(curScene) && IsSubstrateDependantScene(newScene))
        {
            return SceneLoaderStrategyFactory.Instance.GetStrategy<SubstrateDependantToSubstrateDependantSceneLoaderStrategy>();
        }

        return SceneLoaderStrategyFactory.Instance.GetStrategy<DefaultSceneLoaderStrategy>();
    }

    private IEnumerator showExternalSceneOnForegroundCoroutine(string externalSceneName, object context)
    {
        // The current scene goes into background first, so its UI is hidden before the external
        // scene shows. Hiding runs the same two steps in reverse.
        yield return AbstractSceneManager.SetCurrentSceneState(SceneState.BackgroundMode);
        yield return ExternalScenesManager.Instance.ShowScene(externalSceneName, context);
    }

    private IEnumerator hideExternalSceneOnForegroundCoroutine(string externalSceneName, object context)
    {
        yield return ExternalScenesManager.Instance.HideScene(externalSceneName, context);
        yield return AbstractSceneManager.SetCurrentSceneState(SceneState.ActiveMode);
    }

    #endregion

}
