/// <summary>
/// Exposes a read-only collection key of type TKey.
/// </summary>
public interface ICollectionKeyProvider<TKey>
{
	TKey CollectionKey
	{
		get;
	}
}
