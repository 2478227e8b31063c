/// <summary>
/// Ten outcomes for a turn-based match, including placings First to Fourth.
/// </summary>
public enum GK_TurnBasedMatchOutcome
{
	None,
	Quit,
	Won,
	Lost,
	Tied,
	TimeExpired,
	First,
	Second,
	Third,
	Fourth
}
