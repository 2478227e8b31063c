/*
 * Picks a billing provider from the platform configuration's plugins in Init and returns it from
 * GetProvider whatever the context. GetItems, BuyItem and RestorePurchases each pass DoOne a null
 * context, a call that starts the provider request, and a builder that turns the finished request
 * into a success flag plus payload, or false and null. A dictionary of default products, filled by
 * subclasses, is kept apart from the provider.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Analytics;
using Assets.ArgoFramework.Scripts.Core.Billing.Items;
using Assets.ArgoFramework.Scripts.Core.Billing.Requests;
using Assets.ArgoFramework.Scripts.Core.Billing.Responses;
using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.ArgoFramework.Scripts.Core.PlatformConfigurations;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests;
using ArgoFramework;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.Billing
{
    public abstract class BillingManager<T> : RequestManager<BillingManagerContext, IBillingProvider, T>
        where T : BillingManager<T>
    {
        /// <summary>
        /// Stays null if no plugin supplies a provider; CurrentBillingType, CurrentSettings and
        /// IsRestorePurchasesEnable then fall back to Undefined, null and false.
        /// </summary>
        private IBillingProvider currentProvider;
        /// <summary>
        /// Keyed by product ID; adding a second product with the same ID replaces the first.
        /// </summary>
        private readonly Dictionary<string,BillingProduct> defaultProducts = new Dictionary<string, BillingProduct>(); 

        protected override void Init(GameObject root)
        {
            var configuration = PlatformSettings.Instance.Configuration;
            // Plugins are scanned in array order; the first that is a billing plugin and returns a
            // non-null provider wins, and the break means later billing plugins are never asked.
            for (int i = 0; i < configuration.Plugins.Length; i++)
            {
                var billingPlugin = configuration.Plugins[i] as IBillingPlugin;
                if (billingPlugin == null)
                {
                    continue;
                }

                var provider = billingPlugin.CreateBillingProvider();
                if (provider == null)
                {
                    continue;
                }

                currentProvider = provider;
                DebugController.Log(
                    string.Format("!!!!!!!!!!!!!!! Set BillingProvider {0} [{1}] !!!!!!!!!!!!", provider.GetType().Name,
                        provider.BillingType));
                break;
            }

            if (currentProvider == null)
            {
                DebugController.LogWarning(string.Format("configuration have not billing provider [{0}]", configuration.GetType().Name));
            }
        }

        protected override IBillingProvider GetProvider(BillingManagerContext context)
        {
            return currentProvider;
        }

        protected BillingType CurrentBillingType { get { return currentProvider == null ? BillingType.Undefined : currentProvider.BillingType; } }
        protected IBillingSettings CurrentSettings { get { return currentProvider != null ? currentProvider.Settings : null; } }
        public virtual IEnumerable<BillingProduct> GetDefaultProducts()
        {
            return defaultProducts.Values;
        } 
        public virtual BillingProduct GetDefaultProduct(string productID)
        {
            // Returns null for an unknown ID; a null ID makes the dictionary throw
            // ArgumentNullException.
            return defaultProducts.ContainsKey(productID) ? defaultProducts[productID] : null;
        }
        protected void AddDefaultProduct(ArgoBillingProduct billingProduct)
        {
            defaultProducts[billingProduct.ID] = billingProduct;
            DebugController.Log(string.Format("!!!!!!!!!!!!!!! Add Default Product {0} [{1}] !!!!!!!!!!!!", billingProduct.Title, billingProduct.ID));
        }
        protected IEnumerator GetItems(Action<BillingResponseWithItems<BillingProduct>> callback)
        {
            // On failure the response carries false and a null list, not an empty one.
            return DoOne(null, callback, provider => provider.GetItems(), (request, context) => IsRequestSuccess(request) ? new BillingResponseWithItems<BillingProduct>(true, request.Products) : new BillingResponseWithItems<BillingProduct>(false, null));
        }
        protected IEnumerator BuyItem(BillingProduct billingProduct, Action<BillingResponseWithItem<PurchasingResponse>> callback)
        {
            // The last argument given to DoOne holds only when the product is non-null and its
            // BillingType equals the current provider's type.
            return DoOne(null, response =>{

                    // Only successful purchases reach analytics; the callback below runs for both
                    // outcomes.
                    if (response.IsSuccess)
                    {
                        float price;
                        // If parsing fails and MaybeThrow returns, price is 0, since TryParse sets
                        // its out value to 0 on failure, so the event goes out with a zero price.
                        if (!float.TryParse(billingProduct.Price, out price))
                        {
                            ExceptionHelper.MaybeThrow(GetType(), new System.FormatException(string.Format("price not valid: {0}", billingProduct.Price)));
                        }
                        
                        Singleton<AnalyticsManager>.Instance.SendPurcaseEvent(billingProduct.CurrencyCode, price, billingProduct.Title, billingProduct.ID, "shop");
                    }
                    callback(response);
                }, provider => provider.BuyItem(billingProduct), (request, context) => IsRequestSuccess(request) ? new BillingResponseWithItem<PurchasingResponse>(true, request.Response) : new BillingResponseWithItem<PurchasingResponse>(false, null), provider => billingProduct != null && billingProduct.BillingType == CurrentBillingType);
        }
        public bool IsRestorePurchasesEnable
        {
            get
            {
                return currentProvider != null && currentProvider.IsRestorePurchasesEnable();
            }
        }

        protected IEnumerator RestorePurchases(Action<BillingResponseWithItem<List<PurchasingResponse>>> callback)
        {
            // Same pattern as GetItems, carrying the restored purchases on success and null on
            // failure.
            return DoOne(null, callback, provider => provider.RestorePurchases(), (request, context) => IsRequestSuccess(request) ? new BillingResponseWithItem<List<PurchasingResponse>>(true, request.Responses) : new BillingResponseWithItem<List<PurchasingResponse>>(false, null));
        }
    }
}
