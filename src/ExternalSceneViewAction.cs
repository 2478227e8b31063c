/// <summary>
/// One step for ExternalScenesManager.ApplyViewActionsSequence: show or hide the named external
/// scene and pass Context to it. The two-argument constructor leaves Context null.
/// </summary>
public class ExternalSceneViewAction
{
	public string SceneName;

	public ExternalSceneViewActionType ActionType;

	public object Context;

	public ExternalSceneViewAction()
	{
	}

	public ExternalSceneViewAction(string sceneName, ExternalSceneViewActionType actionType)
	{
		SceneName = sceneName;
		ActionType = actionType;

		Context = null;
	}

	public ExternalSceneViewAction(string sceneName, ExternalSceneViewActionType actionType, object context)
	{
		SceneName = sceneName;
		ActionType = actionType;
		Context = context;
	}
}
