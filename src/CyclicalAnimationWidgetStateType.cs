/// <summary>
/// Two states, ACTIVE and INACTIVE, for a cyclical animation widget.
/// </summary>
public enum CyclicalAnimationWidgetStateType
{
    ACTIVE,
    INACTIVE
}
