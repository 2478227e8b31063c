/*
 * Empty settings type that implements the shared and the Android notification settings interfaces.
 */
using Assets.ArgoFramework.Scripts.Core.Notifications;
using Assets.Extensions.Argo.AndroidNative.AndroidNativeNotifications.NotificationProviders;

namespace Assets.Scripts.CommonImpl.Notifications.Types
{
    public class CreepAndroidNotificationSettings : INotificationSettings, IAndroidNotificationSettings
    {
    }
}
