/*
 * Outcomes of a billing purchase, including deferred and restored ones.
 */
namespace Assets.ArgoFramework.Scripts.Core.Billing
{	
	public enum BillingPurchaseState
	{
		Purchased,
		Failed,
		Deferred,
		Restored
	}
}
