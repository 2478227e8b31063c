/// <summary>
/// Location awareness levels. TRUNCATED is zero, so it is the default value.
/// </summary>
public enum MoPubLocationAwareness
{
	TRUNCATED,
	DISABLED,
	NORMAL
}
