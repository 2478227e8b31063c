/// <summary>
/// UI action event types. CLICK is the only member, so it is also the default value.
/// </summary>
public enum InteractiveUIActionEventType
{
	CLICK
}
