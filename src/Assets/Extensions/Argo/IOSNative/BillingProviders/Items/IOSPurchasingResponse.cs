/*
 * Wraps a StoreKit transaction result as a framework PurchasingResponse. Its purchase state is
 * translated on every read from the native InAppPurchaseState into BillingPurchaseState.
 */
using System.ComponentModel;
using Assets.ArgoFramework.Scripts.Core.Billing;
using Assets.ArgoFramework.Scripts.Core.Billing.Items;

namespace Assets.Extensions.Argo.IOSNative.BillingProviders.Items
{
    public class IOSPurchasingResponse: PurchasingResponse
    {
        private readonly IOSStoreKitResult response;

        public IOSPurchasingResponse(IOSStoreKitResult response):base(BillingType.IOS)
        {
            this.response = response;
        }

        public override string ProductID { get { return response.ProductIdentifier;} }

        /// <summary>
        /// Only Purchased, Deferred, Failed and Restored are mapped. Any other native state value
        /// throws InvalidEnumArgumentException, which carries the numeric value and the enum type.
        /// </summary>
        public override BillingPurchaseState PurchaseState
        {
            get
            {
                switch (response.State)
                {
                    case InAppPurchaseState.Purchased:
                        return BillingPurchaseState.Purchased;
                    case InAppPurchaseState.Deferred:
                        return BillingPurchaseState.Deferred;
                    case InAppPurchaseState.Failed:
                        return BillingPurchaseState.Failed;
                    case InAppPurchaseState.Restored:
                        return BillingPurchaseState.Restored;
                    default:
                        throw new InvalidEnumArgumentException("response.state", (int)response.State, typeof(InAppPurchaseState));
                }
            }
        }
    }
}
