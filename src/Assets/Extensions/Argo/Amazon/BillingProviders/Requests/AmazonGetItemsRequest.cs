/*
 * Fetches product data for every SKU listed in the settings and caches the resulting products on
 * the provider, where later requests reuse them. It follows the same steps as the other Amazon
 * requests: subscribe to the provider's event, send the query, keep its request ID, and complete
 * only on the response with that ID.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Billing.Items;
using Assets.ArgoFramework.Scripts.Core.Billing.Requests;
using Assets.Extensions.Argo.Amazon.BillingProviders.Items;
using com.amazon.device.iap.cpt;

namespace Assets.Extensions.Argo.Amazon.BillingProviders.Requests
{
    public class AmazonGetItemsRequest : GetItemsRequest<AmazonBillingProvider, IAmazonBillingSetting>
    {
        #region variables

        private readonly string requestID;
        private readonly bool isSubscribed;

        #endregion

        #region constructors

        public AmazonGetItemsRequest(AmazonBillingProvider provider) : base(provider)
        {
            // When a cache is already present, the request succeeds immediately without
            // subscribing or querying Amazon.
            if (Provider.Products != null)
            {
                Complete(true);
                return;
            }

            #region events

            Provider.OnGetProductData += onOnGetProductData;

            #endregion

            isSubscribed = true;

            #region amazon

            var skusInput = new SkusInput { Skus = new List<string>(Provider.Settings.ProductInfos.Keys) };

            #endregion

            requestID = AmazonIapV2Impl.Instance.GetProductData(skusInput).RequestId;
        }

        #endregion

        #region properties

        /// <summary>
        /// Reads the provider's shared cache rather than a per-request copy.
        /// </summary>
        public override Dictionary<string, BillingProduct> Products { get { return Provider.Products; } }

        #endregion

        #region methods

        private void onOnGetProductData(GetProductDataResponse response)
        {
            if (requestID != response.RequestId) return;

            #region success

            // A failed query leaves Provider.Products as it was, so a later request can query
            // again.
            if (response.Status != "SUCCESSFUL")
            {
                Complete(false);

                return;
            }

            #endregion

            #region products

            // A fresh dictionary replaces the cache and products are keyed by SKU; Dictionary.Add
            // throws if a SKU repeats.
            Provider.Products = new Dictionary<string, BillingProduct>();

            foreach (var datum in response.ProductDataMap)
            {
                var product = new AmazonProduct(Provider.Settings, datum.Value);

                Provider.Products.Add(product.ID, product);
            }

            #endregion

            #region complete

            Complete(true);

            #endregion
        }

        public override void Dispose()
        {
            if (isSubscribed)
            {
                #region events

                Provider.OnGetProductData -= onOnGetProductData;

                #endregion
            }

            #region dispose

            base.Dispose();

            #endregion
        }

        #endregion
    }
}
