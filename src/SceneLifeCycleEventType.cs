/// <summary>
/// Scene lifecycle events, from ready through show and UI interaction to deletion.
/// </summary>
public enum SceneLifeCycleEventType
{
	ON_SCENE_READY,
	ON_BEFORE_SCENE_SHOW,
	ON_AFTER_SCENE_SHOW,
	ON_UI_INTERACT_STARTED,
	ON_UI_INTERACT_END,
	ON_AFTER_SCENE_DELETE
}
