/*
 * Base for a provider's purchase request. Over the shared provider-holding Request it only
 * requires a subclass to expose the purchase's PurchasingResponse, read through IBuyItemsRequest.
 */
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.Billing.Items;

namespace Assets.ArgoFramework.Scripts.Core.Billing.Requests
{
    public abstract class BuyItemsRequest<TProvider, TSettings> : Request<TProvider, TSettings>, IBuyItemsRequest
        where TProvider : BillingProvider<TSettings>
        where TSettings : IBillingSettings
        {
            protected BuyItemsRequest(TProvider provider) : base(provider)
            {
            }

            public abstract PurchasingResponse Response { get; }
        }
}
