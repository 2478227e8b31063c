/// <summary>
/// Event stages numbered from 1, so the zero default matches no member.
/// </summary>
public enum ISN_SoomlaEvent
{
	STARTED = 1,
	FINISHED,
	CANCELLED,
	FAILED
}
