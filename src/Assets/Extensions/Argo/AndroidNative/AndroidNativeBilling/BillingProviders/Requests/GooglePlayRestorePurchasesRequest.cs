/*
 * Restores owned purchases from the connected purchase manager's inventory. It collects a response
 * for each purchased item, then consumes the not-yet-consumed consumables one at a time. After
 * each consume callback it looks for the next one, and it completes with success once none are
 * left. A disconnected manager fails at once.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Billing.Items;
using Assets.ArgoFramework.Scripts.Core.Billing.Requests;
using Assets.Extensions.Argo.AndroidNative.AndroidNativeBilling.BillingProviders.Items;
using Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.Extension.StansAssetsCommon;

namespace Assets.Extensions.Argo.AndroidNative.AndroidNativeBilling.BillingProviders.Requests
{
    public class GooglePlayRestorePurchasesRequest : RestorePurchasesRequest<GooglePlayBillingProvider, IGooglePlayBillingSetting>
    {
        #region Public Methods

        /// <summary>
        /// This tracks whether onProductConsumed is currently attached to the static event, so that
        /// it is never attached twice.
        /// </summary>
        private bool subscribed;
        /// <summary>
        /// Holds only GooglePlayPurchasingResponse objects; getFirstConsumableResponse depends on
        /// this for its cast.
        /// </summary>
        private readonly List<PurchasingResponse> responses = new List<PurchasingResponse>();

        public GooglePlayRestorePurchasesRequest(GooglePlayBillingProvider provider) : base(provider)
        {
            // Without a connection the inventory is not read and the request fails.
            if (!SA_Singleton<AndroidInAppPurchaseManager>.Instance.IsConnected)
            {
                Complete(false);
                return;
            }
            foreach (var item in SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.purchases)
            {
                // Cancelled or refunded purchases are not owned, so they are not restored.
                if (item.state != GooglePurchaseState.PURCHASED) continue;
                // Every entry starts as not consumed, so each consumable one goes through a
                // consume call.
                responses.Add(new GooglePlayPurchasingResponse(item, false));
            }
            validateConsumable();
        }

        #endregion

        #region Properties

        public override List<PurchasingResponse> Responses
        {
            get
            {
                return responses;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns the first response whose product is consumable in the settings and not yet
        /// consumed, or null if there is none. Every response's product ID needs an entry in
        /// ProductInfos.
        /// </summary>
        private  PurchasingResponse getFirstConsumableResponse()
        {
            foreach (var response in responses)
            {
                switch (Provider.Settings.ProductInfos[response.ProductID].ConsumptionType)
                {
                    case ConsumptionType.Consumable:
                        if (!((GooglePlayPurchasingResponse)response).Consumed)
                        {
                            return response;
                        }
                        break;
                    default:
                        break ;
                }
            }
            return null;
        }

        /// <summary>
        /// This forms a loop through the consume callback. Each call either completes or starts one
        /// consume. The handler is removed before it is added again so that it is attached only
        /// once.
        /// </summary>
        private void validateConsumable()
        {
            var response = getFirstConsumableResponse();
            if (response == null)
            {
                Complete(true);
                return;
            }
            unsubscribe();
            AndroidInAppPurchaseManager.ActionProductConsumed += onProductConsumed;
            subscribed = true;
            SA_Singleton<AndroidInAppPurchaseManager>.Instance.Consume(response.ProductID);
        }

        /// <summary>
        /// The first entry matching the consumed SKU is removed, and the break avoids continuing a
        /// foreach over a list that has just changed. On success a consumed copy is appended; on
        /// failure the entry is dropped, so it is not retried. Example: with consumable A,
        /// non-consumable B and consumable C, the list goes from [A,B,C] to [B,C,A'] to [B,A',C'],
        /// then the request completes.
        /// </summary>
        private void onProductConsumed(BillingResult billingResult)
        {
            foreach (var response in responses)
            {
                if (response.ProductID != billingResult.purchase.SKU)
                {
                    continue;
                }
                responses.Remove(response);
                break;
            }
            if (billingResult.isSuccess)
            {
                responses.Add(new GooglePlayPurchasingResponse(billingResult.purchase, true));
                
            }
            validateConsumable();
        }

        #endregion

        #region IDisposable implementation

        public override void Dispose()
        {
            base.Dispose();
            unsubscribe();
        }

        /// <summary>
        /// The flag is reset, so a second call, such as from Dispose after validateConsumable, does
        /// nothing.
        /// </summary>
        private void unsubscribe()
        {
            if (subscribed)
            {
                AndroidInAppPurchaseManager.ActionProductConsumed -= onProductConsumed;
            }
            subscribed = false;
        }

        #endregion
    }
}
