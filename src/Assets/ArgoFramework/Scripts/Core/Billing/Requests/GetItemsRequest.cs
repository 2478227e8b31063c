/*
 * Base for a provider's request that loads store products. A subclass fills Products, a dictionary
 * of BillingProduct by string key, which callers read through IGetItemsRequest.
 */
using System.Collections.Generic;
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.Billing.Items;

namespace Assets.ArgoFramework.Scripts.Core.Billing.Requests
{
    public abstract class GetItemsRequest<TProvider, TSettings> : Request<TProvider, TSettings>, IGetItemsRequest
        where TProvider : BillingProvider<TSettings>
        where TSettings : IBillingSettings
    {
        protected GetItemsRequest(TProvider provider) : base(provider)
        {
        }

        public abstract Dictionary<string, BillingProduct> Products { get; }
    }
}
