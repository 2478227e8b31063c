/*
 * Restores earlier purchases by paging through Amazon purchase updates and adding every receipt to
 * the provider's shared response list as Restored. The first query uses Reset = true to start from
 * the beginning. While a page reports HasMore, the handler issues a follow-up query with Reset =
 * false and switches requestID to it, so only the newest page's response is accepted. The request
 * completes after the last page or on the first failed page.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Billing;
using Assets.ArgoFramework.Scripts.Core.Billing.Items;
using Assets.ArgoFramework.Scripts.Core.Billing.Requests;
using Assets.Extensions.Argo.Amazon.BillingProviders.Items;
using com.amazon.device.iap.cpt;

namespace Assets.Extensions.Argo.Amazon.BillingProviders.Requests
{
    public class AmazonRestorePurchasesRequest : RestorePurchasesRequest<AmazonBillingProvider, IAmazonBillingSetting>
    {
        #region variables

        /// <summary>
        /// Not readonly, because each follow-up page replaces it.
        /// </summary>
        private string requestID;
        private readonly bool isSubscribed;

        #endregion

        #region constructors

        public AmazonRestorePurchasesRequest(AmazonBillingProvider provider) : base(provider)
        {
            // The shared list is emptied first, so a restore returns only this restore's receipts.
            Provider.Responses.Clear();

            #region events

            Provider.OnGetPurchaseUpdates += onOnGetPurchaseUpdates;

            #endregion

            isSubscribed = true;

            requestID = AmazonIapV2Impl.Instance.GetPurchaseUpdates(new ResetInput { Reset = true }).RequestId;
        }

        #endregion

        #region methods

        private void onOnGetPurchaseUpdates(GetPurchaseUpdatesResponse response)
        {
            if (requestID != response.RequestId) return;

            #region continue

            // A failure on a later page completes as failed, but receipts added from earlier pages
            // stay in the provider's list.
            if (response.Status != "SUCCESSFUL")
            {
                Complete(false);

                return;
            }

            #endregion

            #region responses

            foreach (var receipt in response.Receipts)
                Provider.Responses.Add(new AmazonPurchasingResponse(receipt, BillingPurchaseState.Restored));

            #endregion

            #region query

            if (response.HasMore)
            {
                requestID = AmazonIapV2Impl.Instance.GetPurchaseUpdates(new ResetInput { Reset = false }).RequestId;

                return;
            }

            #endregion

            #region complete

            Complete(true);

            #endregion
        }

        #endregion

        #region properties

        /// <summary>
        /// Returns the provider's list itself, which a later buy or restore request may still
        /// change.
        /// </summary>
        public override List<PurchasingResponse> Responses { get { return Provider.Responses; } }

        #endregion

        public override void Dispose()
        {
            if (isSubscribed)
            {
                #region events

                Provider.OnGetPurchaseUpdates -= onOnGetPurchaseUpdates;

                #endregion
            }

            #region dispose

            base.Dispose();

            #endregion
        }
    }
}
