/// <summary>
/// Vertical alignment modes. None is -1, so Bottom is zero.
/// </summary>
public enum VerticalAlignType
{
	None = -1,
	Bottom,
	Center,
	Top,
	Fixed
}
