/*
 * Loads the store's product list once and caches it on the provider. A static loading flag and a
 * static Loaded event are shared by every instance. The first request connects the store and
 * fetches product details; requests made while that is running just wait on Loaded. Once products
 * are cached, new requests complete at once.
 */
using System;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Billing.Items;
using Assets.ArgoFramework.Scripts.Core.Billing.Requests;
using Assets.Extensions.Argo.AndroidNative.AndroidNativeBilling.BillingProviders.Items;
using Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.Extension.StansAssetsCommon;

namespace Assets.Extensions.Argo.AndroidNative.AndroidNativeBilling.BillingProviders.Requests
{
    public class GooglePlayGetItemsRequest : GetItemsRequest<GooglePlayBillingProvider, IGooglePlayBillingSetting>
    {
        public GooglePlayGetItemsRequest(GooglePlayBillingProvider provider) : base(provider)
        {
            if (Provider.Products != null)
            {
                Complete(true);
                return;
            }
            // Each waiting request hooks its Complete to the shared event, so a single load result
            // completes all of them.
            Loaded += Complete;
            if (loading)
            {
                return;
            }
            loading = true;
            AndroidInAppPurchaseManager.ActionBillingSetupFinished += onBillingConnected;
            SA_Singleton<AndroidInAppPurchaseManager>.Instance.LoadStore();
        }

        /// <summary>
        /// This is static so that only one store connection and product fetch run at a time across
        /// all requests.
        /// </summary>
        private static bool loading;

        private static event Action<bool> Loaded;

        public override Dictionary<string, BillingProduct> Products
        {
            get
            {
                return Provider.Products;
            }
        }

        /// <summary>
        /// The handler removes itself first so that it runs once for this setup.
        /// </summary>
        private void onBillingConnected(BillingResult result)
        {
            AndroidInAppPurchaseManager.ActionBillingSetupFinished -= onBillingConnected;
            if (!result.isSuccess)
            {
                loaded(false);
                return;
            }
            AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += onRetriveProductsFinised;
            SA_Singleton<AndroidInAppPurchaseManager>.Instance.RetrieveProducDetails();
        }

        /// <summary>
        /// On success the provider's dictionary is rebuilt from the inventory, keyed by product ID;
        /// Dictionary.Add throws on a duplicate ID. On failure Products stays as it was, and a null
        /// cache lets the next request try again.
        /// </summary>
        private void onRetriveProductsFinised(BillingResult isnResult)
        {
            AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= onRetriveProductsFinised;
            if (isnResult.isSuccess)
            {
                Provider.Products = new Dictionary<string, BillingProduct>();
                foreach (GoogleProductTemplate s in SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.products)
                {
                    var product = new GooglePlayBillingProduct(Provider.Settings, s);
                    Provider.Products.Add(product.ID, product);
                }
            }
            loaded(isnResult.isSuccess);
        }

        /// <summary>
        /// loading is cleared before the event is raised, so a handler that starts a new request
        /// begins a fresh load.
        /// </summary>
        private static void loaded(bool isSuccess)
        {
            loading = false;
            Loaded(isSuccess);
        }
    }
}
