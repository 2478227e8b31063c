/*
 * Base for notification requests. It keeps the provider given at construction, typed as the
 * concrete provider, so subclasses can use it without casting.
 */
using Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests;

namespace Assets.ArgoFramework.Scripts.Core.Notifications.Requests
{
    public abstract class Request<TProvider, TSettings> : Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests.Request
        where TProvider : NotificationProvider<TSettings>
        where TSettings : INotificationSettings
    {
        protected Request(TProvider provider)
        {
            Provider = provider;
        }

        protected TProvider Provider { get; private set; }
    }
}
