/*
 * Maps the framework's notification operations onto Android request classes. Each method wraps its
 * arguments in a new request bound to this provider, and the base class receives the settings and
 * the Android platform type. No state is kept here between calls.
 */
using System;
using Assets.ArgoFramework.Scripts.Core.Notifications;
using Assets.ArgoFramework.Scripts.Core.Notifications.Requests;
using Assets.Extensions.Argo.AndroidNative.AndroidNativeNotifications.NotificationProviders.Requests;

namespace Assets.Extensions.Argo.AndroidNative.AndroidNativeNotifications.NotificationProviders
{
    public class AndroidNotificationProvider : NotificationProvider<IAndroidNotificationSettings>
    {
        #region Public Methods

        public AndroidNotificationProvider(IAndroidNotificationSettings settings) :
        base(settings, NotificationPlatformType.Android)
        {
        }

        #endregion

        #region IProvider implementation

        public override IGetPermissionsRequest GetPermissions()
        {
            return new AndroidGetPermissionsRequest(this);
        }

        public override IAddPermissionsRequest AddPermissions(NotificationPermissions permissions)
        {
            return new AndroidAddPermissionsRequest(permissions, this);
        }

        /// <summary>
        /// The time is handed to the request unchanged; no time-zone conversion or range check
        /// happens here.
        /// </summary>
        public override ICreateNotificationRequest CreateNotification(string title, string text, DateTime time)
        {
            return new AndroidCreateNotificationRequest(title, text, time, this);
        }

        /// <summary>
        /// The id is passed through as given; this class does not check that such a notification
        /// exists.
        /// </summary>
        public override IRemoveNotificationRequest RemoveNotification(string id)
        {
            return new AndroidRemoveNotificationRequest(id, this);
        }

        #endregion
    }
}
