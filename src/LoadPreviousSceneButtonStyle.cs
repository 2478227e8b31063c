/// <summary>
/// Shapes for the load-previous-scene button: CIRCLE or QUADRATE.
/// </summary>
public enum LoadPreviousSceneButtonStyle
{
	CIRCLE,
	QUADRATE
}
