/*
 * Keeps the additively loaded external scenes, keyed by scene name, and shows or hides them
 * through their IExternalSceneController. LoadExternalScenes works in order. It destroys every
 * loaded scene that is not in the new list, then loads the missing ones and registers each root
 * tagged ExternalSceneRoot under this manager. Next it frees unused assets, and finally it spreads
 * the UI cameras apart in space. UnloadExternalScenes runs the same unload step with an empty
 * list, so it destroys all registered scenes. Show and hide calls return null for names that are
 * not registered.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using ArgoFramework;
using UnityEngine;

public class ExternalScenesManager : Singleton<ExternalScenesManager>
{
    /// <summary>
    /// все объекты, с данным тегом, будут игнорированы при пересчёте слоёв
    /// </summary>
    public const string NotLayersDrawSeparationShift = "NotLayersDrawSeparationShift";

    /// <summary>
    /// Objects with this tag are moved along with the external scene cameras when positions are
    /// recalculated, even though they are not cameras.
    /// </summary>
    public const string LayersDrawSeparationShift = "LayersDrawSeparationShift";
    
    /// <summary>
    /// Keyed by the GetSceneName value of the controller on each root, not by the name that was
    /// passed to load it.
    /// </summary>
    private Dictionary<string, IExternalSceneController> externalScenes = new Dictionary<string, IExternalSceneController>();

    #region Init / Release

    protected ExternalScenesManager()
    {
    }

    //инит при запуске DontDestroy сцены
    protected override void Init(GameObject root)
    {
    }

    #endregion

    #region Public Static Methods

    public IEnumerator UnloadExternalScenes()
    {
        yield return StartCoroutine(unloadUnusedExternalScenes(new List<string>()));
        yield return Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
    
    public IEnumerator LoadExternalScenes(List<string> externalScenes)
    {
        yield return StartCoroutine(unloadUnusedExternalScenes(externalScenes));
        yield return StartCoroutine(loadExternalScenes(externalScenes));
        yield return Resources.UnloadUnusedAssets();
        System.GC.Collect();

        updateExternalSceneCamerasPositions();

        log();
    }

    public List<IExternalSceneController> GetExternalScenes()
    {
        // Returns a copy of the values, so callers can iterate it while scenes are added or
        // removed.
        return new List<IExternalSceneController>(externalScenes.Values);
    }

    public IExternalSceneController GetExternalScene(string scene)
    {
        return externalScenes.ContainsKey(scene) ? externalScenes[scene] : null;
    }

    public Coroutine ApplyViewActionsSequence(params ExternalSceneViewAction[] acions)
    {
        // Runs on SyncCode's MonoBehaviour rather than on this one, so this object's coroutines do
        // not own the sequence.
        return SyncCode.Instance.StartCoroutine(applyViewActionsSequenceCoroutine(acions));
    }

    public Coroutine ShowScene(string scene, object context)
    {
        DebugController.Log("ExternalScenesManager.ShowScene() isContains(" + scene + ")" + externalScenes.ContainsKey(scene));

        // Returns null for an unknown scene. A coroutine yielding that null just waits one frame.
        return externalScenes.ContainsKey(scene) ? StartCoroutine(showExternalScene(scene, context)) : null;
    }

    public Coroutine HideScene(string scene, object context)
    {
        return externalScenes.ContainsKey(scene) ? StartCoroutine(hideExternalScene(scene, context)) : null;
    }

    public Coroutine HideAllExternalScenes()
    {
        return StartCoroutine(hideAllCoroutine());
    }

    public bool IsActive(string scene)
    {
        return externalScenes.ContainsKey(scene) && externalScenes[scene].IsActive();
    }

    #endregion

    #region Private Methods

    private IEnumerator applyViewActionsSequenceCoroutine(ExternalSceneViewAction[] actions)
    {
        // Actions run strictly in order, and each one waits for the previous show or hide to
        // finish. Other action types do nothing but still take one frame.
        foreach (ExternalSceneViewAction action in actions)
        {
            if (action.ActionType == ExternalSceneViewActionType.SHOW)
            {
                yield return ShowScene(action.SceneName, action.Context);
            }
            else if (action.ActionType == ExternalSceneViewActionType.HIDE)
            {
                yield return HideScene(action.SceneName, action.Context);
            }
            yield return null;
        }
        yield return null;
    }

    private IEnumerator hideAllCoroutine()
    {
        foreach (IExternalSceneController externalScene in externalScenes.Values)
        {
            if (externalScene.IsActive())
            {
                yield return StartCoroutine(externalScene.Hide(null));
            }
        }
    }

    private IEnumerator showExternalScene(string scene, object context)
    {
        yield return StartCoroutine(externalScenes[scene].Show(context));
    }

    private IEnumerator hideExternalScene(string scene, object context)
    {
        yield return StartCoroutine(externalScenes[scene].Hide(context));
    }

    private IEnumerator unloadUnusedExternalScenes(List<string> externalScenes)
    {
        // A name that is both requested and already loaded is kept; every other loaded scene is
        // destroyed. Example: loaded {A, B}, requested {B, C}. The repeats set is {B}, so A is
        // destroyed here and C is loaded afterwards.
        var repeats = new HashSet<string>();
        foreach (var name in externalScenes)
        {
            if (this.externalScenes.ContainsKey(name))
            {
                repeats.Add(name);
                DebugController.LogWarning("repeated scene " + name);
            }
        }

        // The keys are copied first because entries are removed inside the loop, and removing
        // while enumerating the dictionary itself would throw.
        var names = new System.Collections.ArrayList(this.externalScenes.Keys);
        foreach (string name in names)
        {
            if (!repeats.Contains(name))
            {
                DebugController.LogWarning("destroying scene " + name);
                // The controller is cast to MonoBehaviour so that its whole root object can be
                // destroyed.
                Destroy(((MonoBehaviour)this.externalScenes[name]).gameObject);
                this.externalScenes.Remove(name);
            }
        }
        yield return null;
    }

    private IEnumerator loadExternalScenes(List<string> externalScenes)
    {
        foreach (string name in externalScenes)
        {
            if (!this.externalScenes.ContainsKey(name))
            {
                // Only scenes not already registered are loaded, so kept scenes are not loaded
                // twice.
                yield return Application.LoadLevelAdditiveAsync(name);
            }
        }

        // The search covers roots from every loaded scene. Roots whose scene name is already
        // registered are skipped.
        GameObject[] externalSceneRoots = GameObject.FindGameObjectsWithTag("ExternalSceneRoot");

        foreach (GameObject root in externalSceneRoots)
        {
            IExternalSceneController externalScene = (IExternalSceneController)root.GetComponent(typeof(IExternalSceneController));
            if (!this.externalScenes.ContainsKey(externalScene.GetSceneName()))
            {
                // Parented under this manager's object, so the root follows this manager instead
                // of staying at the top of the scene that loaded it.
                root.transform.parent = gameObject.transform;
                this.externalScenes.Add(externalScene.GetSceneName(), externalScene);
            }
        }
        yield return null;
    }

    private void updateExternalSceneCamerasPositions()
    {
        // Each object gets its own slot 10000 units apart along x, all at y = -10000, so their
        // views do not overlap. Example: the first object goes to (-10000, -10000), the second to
        // (-20000, -10000) and the third to (-30000, -10000).
        const float step = 10000;

        float curX = -step;
        float curY = -step;

        var curZ = 0f;
        foreach (GameObject o in getLayersDrawSeparationObjects())
        {
            if (o.CompareTag(NotLayersDrawSeparationShift)) continue;
            o.transform.localPosition = new Vector3(curX - step*curZ, curY);
            curZ++;
        }
    }

    private IEnumerable<GameObject> getLayersDrawSeparationObjects()
    {
        foreach (var externalScene in externalScenes)
        {
            foreach (var externalCamera in
                externalScene.Value.GetSceneObject().GetComponentsInChildren<UICamera>(true))
            {
                if (externalCamera.CompareTag(NotLayersDrawSeparationShift)) continue;
                // Inactive cameras are included too, because GetComponentsInChildren is called
                // with true.
                yield return externalCamera.gameObject;
            }
        }

        // Tagged objects are yielded after all scene cameras, so they get the slots furthest along
        // x.
        foreach (var o in GameObject.FindGameObjectsWithTag(LayersDrawSeparationShift))
        {
            yield return o;
        }
    }

    private void log()
    {
        // Builds one line of every registered name, each followed by a comma.
        var s = ">>>>>>>>>> Load ExternalScenes: ";
        foreach (string ns in externalScenes.Keys)
        {
            s += ns + ", ";

        }
        DebugController.Log(s);
    }
    #endregion


}
