/*
 * Represents one purchase attempt. The constructor subscribes to the shared transaction event and
 * asks StoreKit to buy the product ID. Failed or Deferred transactions complete the request as
 * unsuccessful. Any other state is sent to PurchaseVerificationManager, and the request succeeds
 * only when the verification status is zero.
 */
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.Billing.Items;
using Assets.ArgoFramework.Scripts.Core.Billing.Requests;
using Assets.Extensions.Argo.IOSNative.BillingProviders.Items;
using UnityEngine;

namespace Assets.Extensions.Argo.IOSNative.BillingProviders.Requests
{
    public class IOSBuyItemRequest : BuyItemsRequest<IOSBillingProvider, IIOSBillingSetting>
    {
        private IOSPurchasingResponse response;
        /// <summary>
        /// Set only when the constructor subscribed. Dispose uses it to skip unsubscribing for a
        /// null product.
        /// </summary>
        private readonly bool isSubscribed;

        public IOSBuyItemRequest(BillingProduct product, IOSBillingProvider provider) : base(provider)
        {
            // A null product completes the request as failed right away, without any store call or
            // subscription.
            if (product == null)
            {
                DebugController.LogError<IOSBuyItemRequest>("buy empty product");
                Complete(false);
                return;
            }

            IOSInAppPurchaseManager.OnTransactionComplete += onTransactionComplete;
            isSubscribed = true;
            IOSInAppPurchaseManager.Instance.BuyProduct(product.ID);
        }

        public override PurchasingResponse Response
        {
            get { return response; }
        }

        /// <summary>
        /// The response is stored before any branch runs, so callers can read the native state even
        /// when the request fails.
        /// </summary>
        private void onTransactionComplete(IOSStoreKitResult result)
        {
            response = new IOSPurchasingResponse(result);
            if (result.State == InAppPurchaseState.Failed || result.State == InAppPurchaseState.Deferred)
            {
                Complete(false);
                return;
            }

            // Purchased and Restored transactions must still pass receipt verification before the
            // request counts as successful.
            PurchaseVerificationManager.Verify(result, rsp => Complete(rsp.status == 0));
        }

        public override void Dispose()
        {
            base.Dispose();
            if (isSubscribed)
            {
                IOSInAppPurchaseManager.OnTransactionComplete -= onTransactionComplete;
            }    
        }
    }
}
