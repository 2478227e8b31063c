/// <summary>
/// Purchase outcomes, with the same members in the same order as BillingPurchaseState.
/// </summary>
public enum InAppPurchaseState
{
	Purchased,
	Failed,
	Deferred,
	Restored
}
