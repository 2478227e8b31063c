/*
 * Base for a provider's create-notification request. It passes the provider to Request and leaves
 * ID to subclasses; NotificationManager reads ID when the request succeeds.
 */
using Assets.ArgoFramework.Scripts.Core.SyncCodes;

namespace Assets.ArgoFramework.Scripts.Core.Notifications.Requests
{
    public abstract class CreateNotificationRequestRequest<TProvider, TSettings> : Request<TProvider, TSettings>, ICreateNotificationRequest
        where TProvider : NotificationProvider<TSettings>
        where TSettings : INotificationSettings
    {
        protected CreateNotificationRequestRequest(TProvider provider)
            : base(provider)
        {
        }

        public abstract string ID { get; }
    }
}
