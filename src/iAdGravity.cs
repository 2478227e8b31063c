/// <summary>
/// Placement at TOP or BOTTOM. TOP is zero, so it is the default value.
/// </summary>
public enum iAdGravity
{
	TOP,
	BOTTOM
}
