/// <summary>
/// Leaderboard scopes: global over three time spans, or friends over all time.
/// </summary>
public enum LeaderboardScope
{
	GlobalAllTime,
	GlobalWeek,
	GlobalDay,
	FriendsAllTime
}
