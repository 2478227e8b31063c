/// <summary>
/// Turn states of a turn-based match: invited, my turn, their turn or complete.
/// </summary>
public enum GP_TBM_MatchTurnStatus
{
	MATCH_TURN_STATUS_INVITED,
	MATCH_TURN_STATUS_MY_TURN,
	MATCH_TURN_STATUS_THEIR_TURN,
	MATCH_TURN_STATUS_COMPLETE
}
