/*
 * Abstract base for a request that asks a provider to grant notification permissions, tying the
 * provider type to its settings type.
 */
using Assets.ArgoFramework.Scripts.Core.SyncCodes;

namespace Assets.ArgoFramework.Scripts.Core.Notifications.Requests
{
    public abstract class AddPermissionsRequest<TProvider, TSettings> : Request<TProvider, TSettings>, IAddPermissionsRequest
        where TProvider : NotificationProvider<TSettings>
        where TSettings : INotificationSettings
    {
        protected AddPermissionsRequest(TProvider provider)
            : base(provider)
        {
        }
    }
}
