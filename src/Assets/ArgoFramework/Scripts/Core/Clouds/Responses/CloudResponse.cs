/*
 * Immutable result handed to CloudManager callbacks, carrying a single success flag. That flag is
 * fixed at construction.
 */
using Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests;

namespace Assets.ArgoFramework.Scripts.Core.Clouds.Responses
{
    public class CloudResponse : IResponse
    {
        private readonly bool isSuccess;

        public CloudResponse(bool isSuccess)
        {
            this.isSuccess = isSuccess;
        }

        public bool IsSuccess
        {
            get
            {
                return isSuccess;
            }
        }
    }
}
