/*
 * Abstract base for platform notification backends, storing the settings and platform type fixed
 * at construction. Subclasses supply the four request factories for reading or adding permissions
 * and for creating or removing a notification.
 */
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.Notifications.Requests;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests;
using System;

namespace Assets.ArgoFramework.Scripts.Core.Notifications
{
    public abstract class NotificationProvider<TSettings> : ILogContext, INotificationProvider, IRequestProvider
             where TSettings : INotificationSettings
    {
        private readonly TSettings settings;
        private readonly NotificationPlatformType gadgetType;

        protected NotificationProvider(TSettings settings, NotificationPlatformType gadgetType)
        {
            this.gadgetType = gadgetType;
            this.settings = settings;
        }

        /// <summary>
        /// Explicit interface member returning the same settings instance as the typed Settings
        /// property, seen as INotificationSettings.
        /// </summary>
        INotificationSettings INotificationProvider.Settings
        {
            get { return settings; }
        }

        public NotificationPlatformType NotificationType
        {
            get { return gadgetType; }
        }

        public TSettings Settings
        {
            get { return settings; }
        }

        public abstract IGetPermissionsRequest GetPermissions();

        public abstract IAddPermissionsRequest AddPermissions(NotificationPermissions permissions);

        public abstract ICreateNotificationRequest CreateNotification(string title, string text, DateTime time);

        public abstract IRemoveNotificationRequest RemoveNotification(string id);
    }

}
