/*
 * Completes the add-permissions request successfully in its constructor, without any native call.
 */
using Assets.ArgoFramework.Scripts.Core.Notifications;
using Assets.ArgoFramework.Scripts.Core.Notifications.Requests;

namespace Assets.Extensions.Argo.AndroidNative.AndroidNativeNotifications.NotificationProviders.Requests
{
    public class AndroidAddPermissionsRequest : AddPermissionsRequest<AndroidNotificationProvider, IAndroidNotificationSettings>
    {
        #region Public Methods

        public AndroidAddPermissionsRequest(NotificationPermissions permissions, AndroidNotificationProvider provider) : base(provider)
        {
            Complete(true);
        }

        #endregion
    }
}
