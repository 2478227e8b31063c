/*
 * Completes the get-permissions request in its constructor and reports a fixed permission set.
 */
using Assets.ArgoFramework.Scripts.Core.Notifications;
using Assets.ArgoFramework.Scripts.Core.Notifications.Requests;

namespace Assets.Extensions.Argo.AndroidNative.AndroidNativeNotifications.NotificationProviders.Requests
{
    public class AndroidGetPermissionsRequest : GetPermissionsRequest<AndroidNotificationProvider, IAndroidNotificationSettings>
    {
        #region Public Methods

        public AndroidGetPermissionsRequest(AndroidNotificationProvider provider) : base(provider)
        {
            Complete(true);
        }

        #endregion

        #region Properties
        /// <summary>
        /// The result does not query the device: it is always alert, badge and sound combined.
        /// </summary>
        public override NotificationPermissions Permissions
        {
            get
            {
                return NotificationPermissions.AlertAllowed |
                NotificationPermissions.BadgeAllowed |
                NotificationPermissions.SoundAllowed;
            }
        }

        #endregion
    }
}
