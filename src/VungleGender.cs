/// <summary>
/// Gender values. None is -1, so Male is zero and is the default value.
/// </summary>
public enum VungleGender
{
	None = -1,
	Male,
	Female
}
