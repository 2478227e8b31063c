/// <summary>
/// Exposes a collection key of type TKey that can be both read and set.
/// </summary>
public interface IChangeableCollectionKeyProvider<TKey>
{
	TKey CollectionKey
	{
		get;
		set;
	}
}
