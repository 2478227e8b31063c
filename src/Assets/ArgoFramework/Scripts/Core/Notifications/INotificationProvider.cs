/*
 * A notification backend tied to one platform type and its settings. Reading permissions, adding
 * permissions, scheduling a notification with a title and text at a DateTime, and removing one by
 * string id each return a request object.
 */
using System;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests;
using Assets.ArgoFramework.Scripts.Core.Notifications.Requests;

namespace Assets.ArgoFramework.Scripts.Core.Notifications
{
	public interface INotificationProvider : IRequestProvider
	{
		NotificationPlatformType NotificationType { get; }
		INotificationSettings Settings { get; }

		IGetPermissionsRequest GetPermissions ();

		IAddPermissionsRequest AddPermissions (NotificationPermissions permissions);

		ICreateNotificationRequest CreateNotification (string title, string text, DateTime time);

		IRemoveNotificationRequest RemoveNotification (string id);
	}
}
