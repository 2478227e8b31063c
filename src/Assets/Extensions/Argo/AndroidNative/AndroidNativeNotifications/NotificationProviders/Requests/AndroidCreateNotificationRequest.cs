/*
 * Schedules a local notification through the native notification manager and completes at once
 * with success. The ID the manager returns is kept as a string.
 */
using System;
using Assets.ArgoFramework.Scripts.Core.Notifications.Requests;
using Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.Extension.StansAssetsCommon;

namespace Assets.Extensions.Argo.AndroidNative.AndroidNativeNotifications.NotificationProviders.Requests
{
    public class AndroidCreateNotificationRequest : CreateNotificationRequestRequest<AndroidNotificationProvider, IAndroidNotificationSettings>
    {
        #region Public Methods

        private readonly string id;

        public AndroidCreateNotificationRequest(string title, string text, DateTime time, AndroidNotificationProvider provider) : base(provider)
        {
            // The delay is the whole seconds from now to the given time, with the fraction cut
            // off, so 90.7 seconds ahead gives 90. A past time gives a negative delay. The remove
            // request parses this ID back as an int.
            id = SA_Singleton<AndroidNotificationManager>.Instance.ScheduleLocalNotification(title, text, (int)(time - DateTime.Now).TotalSeconds).ToString();
            Complete(true);
        }

        #endregion

        #region Properties

        public override string ID
        {
            get
            {
                return id;
            }
        }

        #endregion
    }
}
