/// <summary>
/// Initial state of a scaler widget. ACTIVE is zero, so it is the default value.
/// </summary>
public enum ScalerWidgetInitializeStateType
{
	ACTIVE,
	INACTIVE
}
