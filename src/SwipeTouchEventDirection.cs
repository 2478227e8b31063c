/// <summary>
/// Four swipe directions plus OTHER and NONE. UP is zero, so it is the default value.
/// </summary>
public enum SwipeTouchEventDirection
{
	UP,
	DOWN,
	LEFT,
	RIGHT,
	OTHER,
	NONE
}
