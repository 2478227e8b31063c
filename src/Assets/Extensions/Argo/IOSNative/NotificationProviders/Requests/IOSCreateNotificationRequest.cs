/*
 * Schedules a local notification in the constructor and completes at once as successful.
 */
using System;
using Assets.ArgoFramework.Scripts.Core.Notifications.Requests;

namespace Assets.Extensions.Argo.IOSNative.NotificationProviders.Requests
{
public class IOSCreateNotificationRequest : CreateNotificationRequestRequest<IOSNotificationProvider, IIOSNotificationSettings>
{
	private readonly string id;

	public IOSCreateNotificationRequest(string text, DateTime time, IOSNotificationProvider provider) : base(provider) {
		// ScheduleNotification returns the id, and its string form is kept as the request's ID.
		id = IOSNotificationController.Instance.ScheduleNotification(new ISN_LocalNotification(time, text)).ToString();
		Complete(true);
	}

	public override string ID => id;
}
}
