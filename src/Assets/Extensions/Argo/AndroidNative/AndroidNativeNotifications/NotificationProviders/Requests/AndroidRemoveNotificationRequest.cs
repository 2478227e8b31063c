/*
 * Cancels a scheduled local notification by ID and completes in the constructor.
 */
using Assets.ArgoFramework.Scripts.Core.Notifications.Requests;
using Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.Extension.StansAssetsCommon;

namespace Assets.Extensions.Argo.AndroidNative.AndroidNativeNotifications.NotificationProviders.Requests
{
    public class AndroidRemoveNotificationRequest : RemoveNotificationRequest<AndroidNotificationProvider, IAndroidNotificationSettings>
    {
        #region Public Methods

        public AndroidRemoveNotificationRequest(string id, AndroidNotificationProvider provider) : base(provider)
        {
            int intId;
            // The string ID must parse as an int. For example, "42" is cancelled, while "abc"
            // fails with no native call.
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
