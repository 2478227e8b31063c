/// <summary>
/// Adds and removes listeners, which are typed only as object.
/// </summary>
public interface IListenersContainer
{
	void AddListener(object listener);

	void RemoveListener(object listener);
}
