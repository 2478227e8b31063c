/// <summary>
/// Scroll bar orientation: HIRIZONTAL or VERTICAL. HIRIZONTAL is zero.
/// </summary>
public enum ScrollBarWidgetOrientation
{
	HIRIZONTAL,
	VERTICAL
}
