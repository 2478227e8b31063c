/*
 * Abstract base for the request type NotificationProvider.RemoveNotification returns; it binds a
 * provider to its settings type but holds no notification id itself.
 */
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests;

namespace Assets.ArgoFramework.Scripts.Core.Notifications.Requests
{
    public abstract class RemoveNotificationRequest<TProvider, TSettings> : Request<TProvider, TSettings>, IRemoveNotificationRequest
        where TProvider : NotificationProvider<TSettings>
        where TSettings : INotificationSettings
    {
        protected RemoveNotificationRequest(TProvider provider)
            : base(provider)
        {
        }
    }
}
