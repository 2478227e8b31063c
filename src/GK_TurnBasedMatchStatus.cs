/// <summary>
/// Four match statuses: unknown, open, ended or matching.
/// </summary>
public enum GK_TurnBasedMatchStatus
{
	Unknown,
	Open,
	Ended,
	Matching
}
