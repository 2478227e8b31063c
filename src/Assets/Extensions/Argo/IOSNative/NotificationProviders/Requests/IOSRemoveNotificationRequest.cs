/*
 * Cancels a scheduled local notification by its numeric id, completing with false and cancelling
 * nothing when the string id does not parse as an integer.
 */
using Assets.ArgoFramework.Scripts.Core.Notifications.Requests;

namespace Assets.Extensions.Argo.IOSNative.NotificationProviders.Requests
{
public class IOSRemoveNotificationRequest : RemoveNotificationRequest<IOSNotificationProvider, IIOSNotificationSettings>
{

	public IOSRemoveNotificationRequest(string id, IOSNotificationProvider provider) : base(provider) {
		if (!int.TryParse(id, out var validId)) {
			Complete(false);
			return;
		}

		IOSNotificationController.Instance.CancelLocalNotificationById(validId);

		Complete(true);

	}
}
}
