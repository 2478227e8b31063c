/*
 * Adapts the Amazon in-app purchase SDK to the framework's billing provider. The constructor
 * registers one listener for each SDK response kind on the shared AmazonIapV2Impl instance and
 * re-raises every response through the matching C# event. Request objects built by GetItems,
 * BuyItem and RestorePurchases can subscribe to those events. Products and Responses hold state
 * those requests can share, and restore is reported as available.
 */
using System;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Billing;
using Assets.ArgoFramework.Scripts.Core.Billing.Items;
using Assets.ArgoFramework.Scripts.Core.Billing.Requests;
using Assets.Extensions.Argo.Amazon.BillingProviders.Requests;
using com.amazon.device.iap.cpt;

namespace Assets.Extensions.Argo.Amazon.BillingProviders
{
    /// <summary>
    /// Amazon IAP v2: the SDK listeners are registered once and passed on as events, which each
    /// request filters by its request ID.
    /// </summary>
    public class AmazonBillingProvider : BillingProvider<IAmazonBillingSetting>
    {
        /// <summary>
        /// Nothing in this class adds to or reads this list; it is exposed only through Responses
        /// for other code to use.
        /// </summary>
        private readonly List<PurchasingResponse> responses = new List<PurchasingResponse>();

        public event Action<PurchaseResponse> OnPurchase;
        public event Action<GetProductDataResponse> OnGetProductData;
        public event Action<GetPurchaseUpdatesResponse> OnGetPurchaseUpdates;

        public AmazonBillingProvider(IAmazonBillingSetting settings) : base(settings, BillingType.Amazon)
        {
            // Each lambda checks for subscribers when the response arrives, so a response with no
            // listening request is dropped instead of throwing NullReferenceException.
            AmazonIapV2Impl.Instance.AddPurchaseResponseListener(r => { if (OnPurchase != null) OnPurchase(r); });
            AmazonIapV2Impl.Instance.AddGetProductDataResponseListener(r => { if (OnGetProductData != null) OnGetProductData(r); });
            AmazonIapV2Impl.Instance.AddGetPurchaseUpdatesResponseListener(r => { if (OnGetPurchaseUpdates != null) OnGetPurchaseUpdates(r); });
        }

        /// <summary>
        /// Null until the catalogue has loaded.
        /// </summary>
        public Dictionary<string, BillingProduct> Products { get; set; }

        /// <summary>
        /// Returns the same list instance on every call, so a caller that changes it changes the
        /// provider's state.
        /// </summary>
        public List<PurchasingResponse> Responses
        {
            get { return responses; }
        }

        public override IGetItemsRequest GetItems()
        {
            return new AmazonGetItemsRequest(this);
        }

        public override IBuyItemsRequest BuyItem(BillingProduct billingProduct)
        {
            return new AmazonBuyItemsRequest(billingProduct, this);
        }

        public override bool IsRestorePurchasesEnable()
        {
            return true;
        }

        public override IRestorePurchasesRequest RestorePurchases()
        {
            return new AmazonRestorePurchasesRequest(this);
        }
    }
}
