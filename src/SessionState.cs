/// <summary>
/// Session states. Undefined is zero, followed by Prepare, Started and Ended.
/// </summary>
public enum SessionState
{
	Undefined,
	Prepare,
	Started,
	Ended
}
