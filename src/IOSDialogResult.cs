/// <summary>
/// Dialog results, including choices to rate, remind later and decline.
/// </summary>
public enum IOSDialogResult
{
	YES,
	NO,
	RATED,
	REMIND,
	DECLINED
}
