/// <summary>
/// Delivery modes for real-time messages: Reliable or Unreliable.
/// </summary>
public enum GP_RTM_MessageType
{
	Reliable,
	Unreliable
}
