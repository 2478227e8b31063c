/// <summary>
/// Hand cursor animations. NONE is zero, so it is the default value.
/// </summary>
public enum HandCursorAnimationType
{
	NONE,
	CLICK,
	DRAG_AND_DROP
}
