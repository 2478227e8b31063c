/*
 * Empty settings type that implements the shared and the iOS notification settings interfaces.
 */
using Assets.ArgoFramework.Scripts.Core.Notifications;
using Assets.Extensions.Argo.IOSNative.NotificationProviders;

namespace Assets.Scripts.CommonImpl.Notifications.Types
{
    public class CreepIOSNotificationSettings : INotificationSettings, IIOSNotificationSettings
    {
    }
}
