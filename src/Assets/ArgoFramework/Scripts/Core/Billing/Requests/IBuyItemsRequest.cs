/*
 * A purchase request that, beyond the common request members, carries one purchasing response.
 */
using Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests;
using Assets.ArgoFramework.Scripts.Core.Billing.Items;

namespace Assets.ArgoFramework.Scripts.Core.Billing.Requests
{
	public interface IBuyItemsRequest : IRequest
	{
		PurchasingResponse Response { get; }
	}
}
