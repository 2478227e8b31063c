/*
 * Starts one Amazon purchase for a product and completes when the provider relays the matching
 * purchase response. The constructor subscribes to the provider's OnPurchase event before calling
 * Purchase and stores the returned request ID. The handler ignores responses carrying any other
 * ID, so several requests can listen on one provider at once. A successful response is wrapped and
 * published through Response.
 */
using Assets.ArgoFramework.Scripts.Core.Billing;
using Assets.ArgoFramework.Scripts.Core.Billing.Items;
using Assets.ArgoFramework.Scripts.Core.Billing.Requests;
using Assets.Extensions.Argo.Amazon.BillingProviders.Items;
using com.amazon.device.iap.cpt;

namespace Assets.Extensions.Argo.Amazon.BillingProviders.Requests
{
    public class AmazonBuyItemsRequest : BuyItemsRequest<AmazonBillingProvider, IAmazonBillingSetting>
    {
        #region variables

        private readonly string requestID;
        private AmazonPurchasingResponse purchasingResponse;
        private readonly bool isSubscribed;

        #endregion

        #region constructors

        public AmazonBuyItemsRequest(BillingProduct product, AmazonBillingProvider provider) : base(provider)
        {
            // Products from another billing backend complete as failed at once; no event is
            // subscribed and no purchase is started.
            if (!(product is AmazonProduct))
            {
                Complete(false);
                return;
            }

            #region events

            Provider.OnPurchase += onOnPurchase;

            #endregion

            // Tells Dispose that the handler was attached, since the early failure path skips
            // subscription.
            isSubscribed = true;

            #region amazon

            var skuInput = new SkuInput { Sku = product.ID };

            #endregion


            requestID = AmazonIapV2Impl.Instance.Purchase(skuInput).RequestId;
        }

        #endregion

        #region properties

        /// <summary>
        /// Stays null until a successful response arrives, including after a failed completion.
        /// </summary>
        public override PurchasingResponse Response { get { return purchasingResponse; } }

        #endregion

        #region methods

        private void onOnPurchase(PurchaseResponse response)
        {
            if (requestID != response.RequestId) return;

            #region success

            // ALREADY_PURCHASED counts as success but is reported as Restored rather than
            // Purchased.
            if (response.Status != "SUCCESSFUL" && response.Status != "ALREADY_PURCHASED")
            {
                Complete(false);

                return;
            }

            #endregion

            purchasingResponse = new AmazonPurchasingResponse(response.PurchaseReceipt, response.Status == "SUCCESSFUL" 
                ? BillingPurchaseState.Purchased : BillingPurchaseState.Restored);
            // The response is also added to the provider's shared list; a restore empties it first.
            Provider.Responses.Add(purchasingResponse);

            #region complete

            Complete(true);

            #endregion
        }

        public override void Dispose()
        {
            // Detaching the handler keeps the provider from calling into a disposed request.
            if (isSubscribed)
            {
                #region events

                Provider.OnPurchase -= onOnPurchase;

                #endregion
            }

            #region dispose

            base.Dispose();

            #endregion
        }

        #endregion
    }
}
