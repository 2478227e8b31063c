using System;
using Assets.DravonexFramework.Scripts.Core.Notifications;
using Assets.DravonexFramework.Scripts.Core.Notifications.Requests;
using Assets.Extensions.Dravonex.AndroidNative.AndroidNativeNotifications.NotificationProviders.Requests;

namespace Assets.Extensions.Dravonex.AndroidNative.AndroidNativeNotifications.NotificationProviders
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

        public override ICreateNotificationRequest CreateNotification(string title, string text, DateTime time)
        {
            return new AndroidCreateNotificationRequest(title, text, time, this);
        }

        public override IRemoveNotificationRequest RemoveNotification(string id)
        {
            return new AndroidRemoveNotificationRequest(id, this);
        }

        #endregion
    }
}
