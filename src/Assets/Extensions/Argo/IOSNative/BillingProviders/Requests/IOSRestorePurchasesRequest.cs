/*
 * Restores earlier purchases and keeps only those whose receipts pass verification. StoreKit
 * reports each restored transaction through the shared transaction event and then reports the end
 * of the restore through a separate event. These can finish in either order relative to
 * verification. The found and verified counters, together with the nullable completeResult, let
 * tryComplete finish only when the restore has ended and every found transaction has been
 * verified.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Billing.Items;
using Assets.ArgoFramework.Scripts.Core.Billing.Requests;
using Assets.Extensions.Argo.IOSNative.BillingProviders.Items;

namespace Assets.Extensions.Argo.IOSNative.BillingProviders.Requests
{
    public class IOSRestorePurchasesRequest : RestorePurchasesRequest<IOSBillingProvider, IIOSBillingSetting>
    {
        private readonly bool isSubscribed;
        /// <summary>
        /// Number of transactions reported so far. Each one is sent for verification.
        /// </summary>
        private int found;
        /// <summary>
        /// Number of verifications answered, whether they passed or failed.
        /// </summary>
        private int verified;
        /// <summary>
        /// Null until the restore-complete event arrives. After that it holds whether the restore
        /// succeeded.
        /// </summary>
        private bool? completeResult;
        private readonly List<PurchasingResponse> responses = new List<PurchasingResponse>();

        public IOSRestorePurchasesRequest(IOSBillingProvider provider) : base(provider)
        {
            // When in-app purchases are disabled, the request fails without subscribing or calling
            // StoreKit.
            if (!IOSInAppPurchaseManager.Instance.IsInAppPurchasesEnabled)
            {
                Complete(false);
            }
            else
            {
                IOSInAppPurchaseManager.OnTransactionComplete += onTransactionComplete;
                IOSInAppPurchaseManager.OnRestoreComplete += onRestoreComplete;
                isSubscribed = true;
                IOSInAppPurchaseManager.Instance.RestorePurchases();
            }
        }

        public override List<PurchasingResponse> Responses
        {
            get { return responses; }
        }

        private void onTransactionComplete(IOSStoreKitResult result)
        {
            found++;
            PurchaseVerificationManager.Verify(result, rsp =>
            {
                // Transactions that fail verification still count as verified but are left out of
                // Responses.
                if (rsp.IsSuccess())
                {
                    responses.Add(new IOSPurchasingResponse(result));
                }
                verified++;
                tryComplete();
            });
        }

        private void onRestoreComplete(ISN_Result isnResult)
        {
            completeResult = isnResult.IsSucceeded;
            tryComplete();
        }

        /// <summary>
        /// For example, the restore ends after 2 transactions with only 1 verified. Since 2 &gt; 1,
        /// the method waits. The second verification makes the counts 2 and 2, and the request
        /// completes as true. A failed restore completes as false at once, even with verifications
        /// pending. The IsComplete check stops later callbacks from completing a second time.
        /// </summary>
        private void tryComplete()
        {
            if (IsComplete() || completeResult == null)
            {
                return;
            }
            
            if (!completeResult.Value)
            {
                Complete(false);
                return;
            }
            
            if (found > verified)
            {
                return;
            }
            
            Complete(true);
        }

        public override void Dispose()
        {
            base.Dispose();
            if (!isSubscribed)
            {
                return;
            }
            IOSInAppPurchaseManager.OnTransactionComplete -= onTransactionComplete;
            IOSInAppPurchaseManager.OnRestoreComplete -= onRestoreComplete;
        }
    }
}
