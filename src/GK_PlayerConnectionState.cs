/// <summary>
/// A player's connection state: unknown, connected or disconnected.
/// </summary>
public enum GK_PlayerConnectionState
{
	Unknown,
	Connected,
	Disconnected
}
