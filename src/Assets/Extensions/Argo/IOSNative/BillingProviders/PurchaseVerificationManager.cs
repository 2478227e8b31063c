/*
 * Sends StoreKit receipts for server verification one at a time. All verifications share the
 * single static IOSInAppPurchaseManager.OnVerificationComplete event, so a response cannot be
 * matched to its receipt if two verifications are in flight. Verify queues the work, and
 * tryStartNext starts the head only while nothing is running. When a response arrives, the running
 * item unsubscribes, calls its callback, clears _current and starts the next item.
 */
using System;
using System.Collections.Generic;

namespace Assets.Extensions.Argo.IOSNative.BillingProviders
{
    public static class PurchaseVerificationManager
    {
        /// <summary>
        /// The verification in flight, or null when idle. This is the only gate that stops two
        /// verifications from overlapping.
        /// </summary>
        private static purchaseVerifion _current;
        private static readonly Queue<purchaseVerifion> _queue = new Queue<purchaseVerifion>();

        public static void Verify(IOSStoreKitResult result, Action<IOSStoreKitVerificationResponse> completeAction)
        {
            _queue.Enqueue(new purchaseVerifion(result, completeAction));
            tryStartNext();
        }
        
        /// <summary>
        /// A status of zero counts as success, and every other status counts as failure.
        /// </summary>
        public static bool IsSuccess(this IOSStoreKitVerificationResponse response)
        {
            return response.status == 0;
        }

        /// <summary>
        /// Does nothing while a verification is running. The running one calls this again once it
        /// finishes.
        /// </summary>
        private static void tryStartNext()
        {
            if (_current == null)
            {
                if (_queue.Count > 0)
                {
                    _current = _queue.Dequeue();
                    _current.Start();
                }
            }
        }
        
        private class purchaseVerifion
        {
            private IOSStoreKitResult result;
            private Action<IOSStoreKitVerificationResponse> completeAction;

            public purchaseVerifion(IOSStoreKitResult result, Action<IOSStoreKitVerificationResponse> completeAction)
            {
                this.result = result;
                this.completeAction = completeAction;
            }

            /// <summary>
            /// Subscribes before sending the receipt, so a response raised during VerifyReceipt is
            /// still handled.
            /// </summary>
            public void Start()
            {
                IOSInAppPurchaseManager.OnVerificationComplete += onVerificationComplete;
                IOSInAppPurchaseManager.Instance.VerifyReceipt(result.Receipt, "https://buy.itunes.apple.com/verifyReceipt");
            }

            /// <summary>
            /// _current is cleared only after the callback returns. If the callback calls Verify,
            /// the new item is queued rather than started, and the tryStartNext below picks it up.
            /// </summary>
            private void onVerificationComplete(IOSStoreKitVerificationResponse obj)
            {
                IOSInAppPurchaseManager.OnVerificationComplete -= onVerificationComplete;
                completeAction.Invoke(obj);
                _current = null;
                tryStartNext();
            }
        }
    }
}
