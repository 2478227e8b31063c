/*
 * Sets up the iOS in-app purchase provider and hands out request objects for loading products,
 * buying and restoring. The constructor writes the app id and one product template per configured
 * product into the shared IOSNativeSettings singleton before any store call is made. The Products
 * dictionary is a cache shared by every request from this provider. It stays null until an
 * IOSGetItemsRequest fills it after a successful store load.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Billing;
using Assets.Extensions.Argo.IOSNative.BillingProviders.Requests;
using Assets.ArgoFramework.Scripts.Core.Billing.Items;
using Assets.ArgoFramework.Scripts.Core.Billing.Requests;

namespace Assets.Extensions.Argo.IOSNative.BillingProviders
{
    public class IOSBillingProvider: BillingProvider<IIOSBillingSetting>
    {
        /// <summary>
        /// Null until a successful store load. IOSGetItemsRequest checks it to skip reloading.
        /// </summary>
        private Dictionary<string, BillingProduct> products;
        public IOSBillingProvider(IIOSBillingSetting settings) : base(settings, BillingType.IOS)
        {
            // All three settings go into the process-wide singleton, so the last provider
            // constructed decides what the native plugin sees.
            IOSNativeSettings.Instance.SendFakeEventsInEditor = false;
            IOSNativeSettings.Instance.AppleId = Settings.AppID;
            IOSNativeSettings.Instance.InAppProducts = generateProductTemplates(settings.ProductInfos);
        }

        public override IGetItemsRequest GetItems()
        {
            return new IOSGetItemsRequest(this);
        }

        public override IBuyItemsRequest BuyItem(BillingProduct product)
        {
            return new IOSBuyItemRequest(product, this);
        }

        public override bool IsRestorePurchasesEnable()
        {
            return true;
        }

        public override IRestorePurchasesRequest RestorePurchases()
        {
            return new IOSRestorePurchasesRequest(this);
        }

        /// <summary>
        /// Keyed by product ID. A non-null value makes later item requests complete at once without
        /// calling LoadStore.
        /// </summary>
        public Dictionary<string, BillingProduct> Products
        {
            get { return products; }
            set { products = value; }
        }
        
        /// <summary>
        /// Maps each configured product to a template. Only NonConsumable stays non-consumable;
        /// every other ConsumptionType becomes Consumable. For example, {"coins": Consumable,
        /// "noads": NonConsumable} yields two templates in dictionary order.
        /// </summary>
        private static List<IOSProductTemplate> generateProductTemplates(Dictionary<string, ProductInfo> ids)
        {
            var productTemplates = new List<IOSProductTemplate>(ids.Count);
            foreach (var pair in ids)
            {
                productTemplates.Add(new IOSProductTemplate()
                {
                    Id = pair.Key,
                    ProductType = pair.Value.ConsumptionType == ConsumptionType.NonConsumable ? ISN_InAppType.NonConsumable : ISN_InAppType.Consumable
                });
            }
            return productTemplates;
        }
    }
}
