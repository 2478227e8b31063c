/// <summary>
/// Eight directions for a hand cursor: four diagonals and four sides.
/// </summary>
public enum HandCursorDirectionType
{
	RIGHT_TOP,
	RIGHT,
	RIGHT_BOTTOM,
	LEFT_TOP,
	LEFT,
	LEFT_BOTTOM,
	TOP,
	BOTTOM
}
