/*
 * Notification plugin for the framework. It keeps the Android notification settings it is built
 * with and passes them to each notification provider it creates. It reports a fixed identifier
 * through the plugin interface.
 */
using Assets.ArgoFramework.Scripts.Core.Notifications;
using Assets.ArgoFramework.Scripts.Core.Plugins;
using Assets.Extensions.Argo.AndroidNative.AndroidNativeNotifications.NotificationProviders;

namespace Assets.Extensions.Argo.AndroidNative.AndroidNativeNotifications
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

        /// <summary>
        /// Each call builds a new provider, and every provider shares the same settings object.
        /// </summary>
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
