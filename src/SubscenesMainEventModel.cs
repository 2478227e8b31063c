/// <summary>
/// Holds the event name SubsceneManager sends to controllers after each load.
/// </summary>
public class SubscenesMainEventModel
{
	public const string LOAD = "LoadSubsceneMainEvent";
}
