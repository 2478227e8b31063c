/// <summary>
/// Shift-and-fade widget states. ACTIVE is zero, so it is the default value.
/// </summary>
public enum ShiftAndFadeWidgetStateType
{
	ACTIVE,
	INACTIVE
}
