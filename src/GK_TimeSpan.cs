/// <summary>
/// Time spans with explicit values: TODAY is 0, WEEK is 1 and ALL_TIME is 2.
/// </summary>
public enum GK_TimeSpan
{
	ALL_TIME    = 2, 
	WEEK        = 1, 
	TODAY       = 0
}
