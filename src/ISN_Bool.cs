/// <summary>
/// Yes/No values. Yes is zero, so a default value reads as Yes.
/// </summary>
public enum ISN_Bool
{
	Yes,
	No
}
