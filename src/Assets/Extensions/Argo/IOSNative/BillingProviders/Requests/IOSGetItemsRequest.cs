/*
 * Loads the product list from StoreKit, or returns the provider's cached list. If the cache is
 * already filled, the constructor completes at once. Otherwise it subscribes to the store-init
 * event and calls LoadStore. On success the handler builds one IOSProduct per store template into
 * the provider's shared dictionary. On failure the cache stays null, so a later request will try
 * again.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Billing.Items;
using Assets.ArgoFramework.Scripts.Core.Billing.Requests;
using Assets.Extensions.Argo.IOSNative.BillingProviders.Items;

namespace Assets.Extensions.Argo.IOSNative.BillingProviders.Requests
{
    public class IOSGetItemsRequest : GetItemsRequest<IOSBillingProvider, IIOSBillingSetting>
    {
        private readonly bool isSubscribed;
        
        public IOSGetItemsRequest(IOSBillingProvider provider) : base(provider)
        {
            // A cache filled by an earlier request means the store is not reloaded.
            if (Provider.Products != null)
            {
                Complete(true);
            }
            else
            {
                IOSInAppPurchaseManager.OnStoreKitInitComplete += onStoreKitInitComplete;
                isSubscribed = true;
                IOSInAppPurchaseManager.Instance.LoadStore();
            }
        }

        public override Dictionary<string, BillingProduct> Products
        {
            get { return Provider.Products; }
        }

        private void onStoreKitInitComplete(ISN_Result isnResult)
        {
            // Another request may have filled the cache while this one was waiting for the same
            // event. The existing products are kept rather than rebuilt.
            if (Provider.Products != null)
            {
                Complete(true);
                return;
            }

            if (isnResult.IsSucceeded)
            {
                // Assigning the cache before filling it means other requests see a non-null
                // dictionary from this point on. Dictionary.Add throws if two templates share an
                // ID.
                var products = Provider.Products = new Dictionary<string, BillingProduct>();
                foreach (var template in IOSInAppPurchaseManager.Instance.Products)
                {
                    var product = new IOSProduct(Provider.Settings, template);
                    products.Add(product.ID, product);
                }
            }
            
            // A failed load still completes this request, but as unsuccessful and with Products
            // null.
            Complete(isnResult.IsSucceeded);
        }

        public override void Dispose()
        {
            base.Dispose();
            if (isSubscribed)
            {
                IOSInAppPurchaseManager.OnStoreKitInitComplete -= onStoreKitInitComplete;
            }
        }
    }
}
