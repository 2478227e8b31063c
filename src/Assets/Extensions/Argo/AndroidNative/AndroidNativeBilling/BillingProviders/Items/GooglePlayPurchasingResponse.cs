/*
 * Adapts a Google purchase template to the framework's purchasing response. It exposes the SKU as
 * the product ID and maps the Google purchase state to a framework state. A Consumed flag, set by
 * whoever builds the object, tells whether the item has been consumed.
 */
using System.ComponentModel;
using Assets.ArgoFramework.Scripts.Core.Billing;
using Assets.ArgoFramework.Scripts.Core.Billing.Items;

namespace Assets.Extensions.Argo.AndroidNative.AndroidNativeBilling.BillingProviders.Items
{
    public class GooglePlayPurchasingResponse : PurchasingResponse
    {
        public GooglePlayPurchasingResponse(GooglePurchaseTemplate response, bool consumed) : base(BillingType.GooglePlay)
        {
            this.response = response;
            this.consumed = consumed;
        }

        private readonly GooglePurchaseTemplate response;

        /// <summary>
        /// The value is fixed at construction. Buy and restore requests pass true only after a
        /// successful consume.
        /// </summary>
        private readonly bool consumed;

        public override string ProductID
        {
            get
            {
                return response.SKU;
            }
        }

        public bool Consumed
        {
            get
            {
                return consumed;
            }
        }

        /// <summary>
        /// A canceled purchase maps to Failed and a refunded one to Restored. Any other state value
        /// throws InvalidEnumArgumentException, so callers reading this must cope with that.
        /// </summary>
        public override BillingPurchaseState PurchaseState
        {
            get
            {
                switch (response.state)
                {
                    case GooglePurchaseState.PURCHASED:
                        return BillingPurchaseState.Purchased;
                    case GooglePurchaseState.CANCELED:
                        return BillingPurchaseState.Failed;
                    case GooglePurchaseState.REFUNDED:
                        return BillingPurchaseState.Restored;
                    default:
                        throw new InvalidEnumArgumentException("response.state", (int)response.state, typeof(GooglePurchaseState));
                }
            }
        }
    }
}
