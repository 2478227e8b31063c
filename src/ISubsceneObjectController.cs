/// <summary>
/// Receives data updates tagged with an event type string and a context.
/// </summary>
public interface ISubsceneObjectController
{
	void UpdateData(string eventType, object context);
}
