/// <summary>
/// Six participant statuses, from unknown and invited through active to done.
/// </summary>
public enum GK_TurnBasedParticipantStatus
{
	Unknown,
	Invited,
	Declined,
	Matching,
	Active,
	Done
}
