/*
 * Enumerates three consumption kinds in the billing items namespace.
 */
namespace Assets.ArgoFramework.Scripts.Core.Billing.Items
{
	public enum ConsumptionType
	{
		Consumable,
		NonConsumable,
		Subscribe
	}
}
