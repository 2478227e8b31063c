/*
 * Request response holding only a success flag, fixed at construction and read through IsSuccess.
 */
using Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests;

namespace Assets.ArgoFramework.Scripts.Core.Billing.Responses
{
    public class BillingResponse : IResponse
    {
        private readonly bool isSuccess;

        public BillingResponse(bool isSuccess)
        {
            this.isSuccess = isSuccess;
        }

        public bool IsSuccess
        {
            get { return isSuccess; }
        }
    }
}
