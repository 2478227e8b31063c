using Assets.DravonexFramework.Scripts.Core.Notifications.Requests;
using Assets.Extensions.Dravonex.AndroidNative.AndroidNativeSocial.Extension.StansAssetsCommon;

namespace Assets.Extensions.Dravonex.AndroidNative.AndroidNativeNotifications.NotificationProviders.Requests
{
    public class AndroidRemoveNotificationRequest : RemoveNotificationRequest<AndroidNotificationProvider, IAndroidNotificationSettings>
    {
        #region Public Methods

        public AndroidRemoveNotificationRequest(string id, AndroidNotificationProvider provider) : base(provider)
        {
            int intId;
            if (!int.TryParse(id, out intId))
            {
                Complete(false);
                return;
            }
            SA_Singleton<AndroidNotificationManager>.Instance.CancelLocalNotification(intId, true);
            Complete(true);
        }

        #endregion
    }
}
