/*
 * Android notification settings add nothing beyond the shared notification settings contract.
 */
using Assets.ArgoFramework.Scripts.Core.Notifications;

namespace Assets.Extensions.Argo.AndroidNative.AndroidNativeNotifications.NotificationProviders
{
    public interface IAndroidNotificationSettings : INotificationSettings
    {
    }
}
