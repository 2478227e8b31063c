/*
 * Response carrying only whether a notification operation succeeded, fixed in the constructor.
 */
using Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests;

namespace Assets.ArgoFramework.Scripts.Core.Notifications.Responses
{
    public class NotificationResponse : IResponse
    {
        private readonly bool isSuccess;

        public NotificationResponse(bool isSuccess)
        {
            this.isSuccess = isSuccess;
        }

        public bool IsSuccess
        {
            get { return isSuccess; }
        }
    }
}
