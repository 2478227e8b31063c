/*
 * Start screen that asks SceneManager to load MainScene as soon as it wakes. Otherwise it declares
 * nothing: no external scenes, no subscenes, an empty context, and lifecycle callbacks that finish
 * at once.
 */
using System.Collections;
using System.Collections.Generic;
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.Singletons;

public class StartScreenSceneController : SceneController<StartScreenSceneContext>
{
	// Use this for initialization
	
	protected override void Awake()
	{
        // Runs only the load request and a log line; base.Awake is not called here.
        SceneManager.Instance.LoadScene("MainScene");
        DebugController.Log("AFTER Authorize", null);
	    
	}

    public override string GetSceneName()
    {
        return " StartScreen";
    }
    protected override List<string> getExternalScenes()
    {
        return new List<string>();
    }
    protected override List<Subscene> getSubscenes()
    {
        return new List<Subscene>();
    }
    protected override List<string> getExternalSubscenes()
    {
        return new List<string>();
    }
    protected override StartScreenSceneContext getSceneContext()
    {
        return new StartScreenSceneContext();
    }
    /// <summary>
    /// Each callback ends with yield break, so its coroutine completes on its first step without
    /// waiting.
    /// </summary>
    protected override IEnumerator onSceneReady(StartScreenSceneContext context)
    {
        yield break;
    }
    protected override IEnumerator onBeforeSceneShow(StartScreenSceneContext context)
    {
        yield break;
    }
    protected override IEnumerator onAfterSceneShow(StartScreenSceneContext context)
    {
        yield break;
    }
    protected override IEnumerator onBeforeSceneUnload(string newScenName)
    {
        yield break;
    }
}
