/// <summary>
/// In-app product kinds: consumable or non-consumable.
/// </summary>
public enum ISN_InAppType
{
	Consumable,
	NonConsumable
}
