/*
 * Abstract base for a request that reads the current notification permissions from a provider of
 * matching settings type.
 */
using Assets.ArgoFramework.Scripts.Core.SyncCodes;

namespace Assets.ArgoFramework.Scripts.Core.Notifications.Requests
{
    public abstract class GetPermissionsRequest<TProvider, TSettings> : Request<TProvider, TSettings>, IGetPermissionsRequest
        where TProvider : NotificationProvider<TSettings>
        where TSettings : INotificationSettings
    {
        protected GetPermissionsRequest(TProvider provider)
            : base(provider)
        {
        }

        /// <summary>
        /// Flags as read by the subclass; test single flags with NotificationPermissions.Has.
        /// </summary>
        public abstract NotificationPermissions Permissions { get; }
    }
}
