/*
 * Declares a billing backend that is itself a request provider; listing items, buying a product
 * and restoring purchases each return a request object whose result is read afterwards.
 */
using Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests;

namespace Assets.ArgoFramework.Scripts.Core.Billing
{
	public interface IBillingProvider : IRequestProvider
	{
		IBillingSettings Settings { get; }
		BillingType BillingType { get; }

		Requests.IGetItemsRequest GetItems ();
		Requests.IBuyItemsRequest BuyItem (Items.BillingProduct billingProduct);
		bool IsRestorePurchasesEnable ();
		Requests.IRestorePurchasesRequest RestorePurchases ();
	}
}
