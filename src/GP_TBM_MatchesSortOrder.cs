/// <summary>
/// Sort orders for turn-based match lists: most recent first or social aggregation.
/// </summary>
public enum GP_TBM_MatchesSortOrder
{
	SORT_ORDER_MOST_RECENT_FIRST,
	SORT_ORDER_SOCIAL_AGGREGATION,
}
