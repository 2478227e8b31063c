/*
 * Pairs an Amazon purchase receipt with a purchase state chosen by the caller, and exposes the
 * receipt's SKU as the product ID.
 */
using Assets.ArgoFramework.Scripts.Core.Billing;
using Assets.ArgoFramework.Scripts.Core.Billing.Items;

namespace Assets.Extensions.Argo.Amazon.BillingProviders.Items
{
    public class AmazonPurchasingResponse : PurchasingResponse
    {
        #region variables

        private readonly com.amazon.device.iap.cpt.PurchaseReceipt response;
        /// <summary>
        /// Fixed at construction: buy requests pass Purchased or Restored, and restore requests
        /// always pass Restored.
        /// </summary>
        private readonly BillingPurchaseState state;

        #endregion

        #region constructors

        public AmazonPurchasingResponse(com.amazon.device.iap.cpt.PurchaseReceipt response, BillingPurchaseState state)
            : base(BillingType.Amazon)
        {
            this.response = response;
            this.state    = state;
        }

        #endregion

        #region properties

        public override string ProductID { get { return response.Sku; } }

        public override BillingPurchaseState PurchaseState { get { return state; } }

        #endregion
    }
}
