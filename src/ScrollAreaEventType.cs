/// <summary>
/// Phases of a scroll event: start, progress and end.
/// </summary>
public enum ScrollAreaEventType
{
	START,
	PROGRESS,
	END
}
