/*
 * iOS notification provider in which each operation returns a new request object bound to this
 * provider, and that request does the platform work.
 */
using System;
using Assets.ArgoFramework.Scripts.Core.Notifications;
using Assets.ArgoFramework.Scripts.Core.Notifications.Requests;
using Assets.Extensions.Argo.IOSNative.NotificationProviders.Requests;

namespace Assets.Extensions.Argo.IOSNative.NotificationProviders
{
    /// <summary>
    /// Adds no members to the shared notification settings.
    /// </summary>
    public interface IIOSNotificationSettings : INotificationSettings
    {
    }

    public class IOSNotificationProvider : NotificationProvider<IIOSNotificationSettings>
    {
        /// <summary>
        /// Registers with the base provider as the IOS notification platform type.
        /// </summary>
        public IOSNotificationProvider(IIOSNotificationSettings settings) : base(settings, NotificationPlatformType.IOS)
        {
        }

        public override IGetPermissionsRequest GetPermissions()
        {
            return new IOSGetPermissionsRequest(this);
        }

        public override IAddPermissionsRequest AddPermissions(NotificationPermissions permissions)
        {
            return new IOSAddPermissionsRequest(this);
        }

        /// <summary>
        /// The returned request's ID is the id the controller gave the scheduled notification.
        /// </summary>
        public override ICreateNotificationRequest CreateNotification(string title, string text, DateTime time)
        {
            return new IOSCreateNotificationRequest(text, time, this);
        }

        public override IRemoveNotificationRequest RemoveNotification(string id)
        {
            return new IOSRemoveNotificationRequest(id, this);
        }
    }
}
