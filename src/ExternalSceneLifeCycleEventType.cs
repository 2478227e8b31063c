/// <summary>
/// Events before and after opening and closing, plus the start and end of UI interaction.
/// </summary>
public enum ExternalSceneLifeCycleEventType
{
    BEFORE_OPEN,
    AFTER_OPEN,
    BEFORE_CLOSE,
    AFTER_CLOSE,
    ON_UI_INTERACT_STARTED,
    ON_UI_INTERACT_END
}
