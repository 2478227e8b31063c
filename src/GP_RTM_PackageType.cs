/// <summary>
/// Package kinds: RELIABLE or UNRELIABLE, with the same values as GP_RTM_MessageType.
/// </summary>
public enum GP_RTM_PackageType
{
	RELIABLE,
	UNRELIABLE
}
