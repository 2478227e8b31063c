/*
 * Buys one product through the native purchase manager. It subscribes to the manager's static
 * purchase event, starts the purchase, and handles the result in a callback. For consumable
 * products it chains a consume call and completes only when that finishes; otherwise it completes
 * right after the purchase. Dispose removes only the handlers this instance added.
 */
using Assets.ArgoFramework.Scripts.Core.Billing.Items;
using Assets.ArgoFramework.Scripts.Core.Billing.Requests;
using Assets.Extensions.Argo.AndroidNative.AndroidNativeBilling.BillingProviders.Items;
using Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.Extension.StansAssetsCommon;

namespace Assets.Extensions.Argo.AndroidNative.AndroidNativeBilling.BillingProviders.Requests
{
    public class GooglePlayBuyItemsRequest : BuyItemsRequest<GooglePlayBillingProvider, IGooglePlayBillingSetting>
    {
        public GooglePlayBuyItemsRequest(BillingProduct billingProduct, GooglePlayBillingProvider provider) : base(provider)
        {
            // A null product completes with failure before any subscription, so Dispose has
            // nothing to remove.
            if (billingProduct == null)
            {
                Complete(false);
                return;
            }
            // The handler is added before Purchase is called so that a result raised during the
            // call is not missed.
            AndroidInAppPurchaseManager.ActionProductPurchased += onTransactionComplete;
            isSubscribed = true;
            SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase(billingProduct.ID);
        }
        private GooglePlayPurchasingResponse response;

        /// <summary>
        /// This is set only in the constructor. It stays false on the early-failure path, which
        /// keeps Dispose from removing a handler that was never added.
        /// </summary>
        private readonly bool isSubscribed;

        private bool isSubscribedToConsume;

        public override PurchasingResponse Response
        {
            get
            {
                return response;
            }
        }

        /// <summary>
        /// The response is built before the success check, so a failed purchase still exposes its
        /// purchase data through Response.
        /// </summary>
        private void onTransactionComplete(BillingResult billingResult)
        {
            response = new GooglePlayPurchasingResponse(billingResult.purchase, false);
            if (!billingResult.isSuccess)
            {
                Complete(false);
                return;
            }
            // Consumption behaviour comes from the settings entry for the purchased SKU.
            var info = Provider.Settings.ProductInfos[response.ProductID];
            switch (info.ConsumptionType)
            {
                // Completion is deferred to onProductConsumed, so a consumable purchase finishes
                // only after the consume attempt.
                case ConsumptionType.Consumable:
                    AndroidInAppPurchaseManager.ActionProductConsumed += onProductConsumed;
                    isSubscribedToConsume = true;
                    SA_Singleton<AndroidInAppPurchaseManager>.Instance.Consume(response.ProductID);
                    break;
                default:
                    Complete(true);
                    break;
            }
        }

        private void onProductConsumed(BillingResult billingResult)
        {
            // Consumed is set from the consume result, and the request succeeds only if the
            // consume succeeded.
            response = new GooglePlayPurchasingResponse(billingResult.purchase, billingResult.isSuccess);
            Complete(billingResult.isSuccess);
        }

        public override void Dispose()
        {
            base.Dispose();
            if (isSubscribed)
            {
                AndroidInAppPurchaseManager.ActionProductPurchased -= onTransactionComplete;
            }
            if (isSubscribedToConsume)
            {
                AndroidInAppPurchaseManager.ActionProductConsumed -= onProductConsumed;
            }
        }
    }
}
