/// <summary>
/// Horizontal alignment modes. None is -1, so Left is zero.
/// </summary>
public enum HorizontalAlignType
{
	None = -1,
	Left,
	Center,
	Right,
	Fixed
}
