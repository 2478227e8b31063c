/// <summary>
/// Initial toggle state. ENABLE is zero, so it is the default value.
/// </summary>
public enum ToggleInitializeStateType
{
	ENABLE,
	DISABLE
}
