/// <summary>
/// Scene modes. BackgroundMode is zero, so a default value means background.
/// </summary>
public enum SceneState
{
	BackgroundMode,
	ActiveMode
}
