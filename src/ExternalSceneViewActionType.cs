/// <summary>
/// Ten view actions: show, hide, enable and disable, plus ALL_EXCEPT and OTHERWISE combinations of
/// enable and disable.
/// </summary>
public enum ExternalSceneViewActionType
{
    SHOW,
    HIDE,
    ENABLE,
    DISABLE,
    ENABLE_ALL_EXCEPT,
    DISABLE_ALL_EXCEPT,
    ENABLE_OTHERWISE_DISABLE,
    DISABLE_OTHERWISE_ENABLE,
    ENABLE_ALL_EXCEPT_OTHERWISE_DISABLE,
    DISABLE_ALL_EXCEPT_OTHERWISE_ENABLE
}
