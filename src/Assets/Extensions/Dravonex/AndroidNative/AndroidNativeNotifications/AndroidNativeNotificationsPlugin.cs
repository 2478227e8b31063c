using Assets.DravonexFramework.Scripts.Core.Notifications;
using Assets.DravonexFramework.Scripts.Core.Plugins;
using Assets.Extensions.Dravonex.AndroidNative.AndroidNativeNotifications.NotificationProviders;

namespace Assets.Extensions.Dravonex.AndroidNative.AndroidNativeNotifications
{
    public class AndroidNativeNotificationsPlugin : INotificationPlugin, IPlugin
    {
        #region Public Methods

        public const string IDENTIFIER = "ANDROID_NATIVE_NOTIFICATIONS_DRAVONEX_PLUGIN";

        private readonly IAndroidNotificationSettings notificationSettings;

        public AndroidNativeNotificationsPlugin(IAndroidNotificationSettings notificationSettings)
        {
            this.notificationSettings = notificationSettings;
        }

        INotificationProvider INotificationPlugin.CreateNotificationProvider()
        {
            return new AndroidNotificationProvider(notificationSettings);
        }

        #endregion

        #region IPlugin implementation

        public string Identifier
        {
            get
            {
                return IDENTIFIER;
            }
        }

        #endregion
    }
}
