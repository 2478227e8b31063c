/// <summary>
/// Two collections: GLOBAL is 0 and FRIENDS is 1, the reverse of GK_CollectionType's values.
/// </summary>
public enum GPCollectionType
{
	GLOBAL,
	FRIENDS
}
