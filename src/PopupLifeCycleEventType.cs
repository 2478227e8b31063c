/// <summary>
/// Popup lifecycle events: after close, after show, and the start and end of UI interaction.
/// </summary>
public enum PopupLifeCycleEventType
{
	AFTER_CLOSE,
	AFTER_SHOW,
	ON_UI_INTERACT_STARTED,
	ON_UI_INTERACT_END
}
