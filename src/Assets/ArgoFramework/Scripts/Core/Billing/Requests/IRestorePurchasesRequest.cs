/*
 * A restore request that exposes a list of purchasing responses, where a purchase request has a
 * single response.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests;
using Assets.ArgoFramework.Scripts.Core.Billing.Items;

namespace Assets.ArgoFramework.Scripts.Core.Billing.Requests
{
	public interface IRestorePurchasesRequest : IRequest
	{
		List<PurchasingResponse> Responses { get; }
	}
}
