/*
 * A request that, beyond the common request members, exposes the fetched billing products in a
 * dictionary keyed by string.
 */
using Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Billing.Items;

namespace Assets.ArgoFramework.Scripts.Core.Billing.Requests
{
	public interface IGetItemsRequest : IRequest
	{
		Dictionary<string, BillingProduct> Products { get; }
	}
}
