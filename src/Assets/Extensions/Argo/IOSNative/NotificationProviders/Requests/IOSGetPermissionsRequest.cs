/*
 * Asks the iOS notification controller for the current notification settings and turns the
 * returned bit mask into NotificationPermissions, completing the request once the reply arrives.
 */
using Assets.ArgoFramework.Scripts.Core.Notifications;
using Assets.ArgoFramework.Scripts.Core.Notifications.Requests;

namespace Assets.Extensions.Argo.IOSNative.NotificationProviders.Requests
{
public class IOSGetPermissionsRequest : GetPermissionsRequest<IOSNotificationProvider, IIOSNotificationSettings>
{
	/// <summary>
	/// Starts as NotAllowed and each granted bit ORs a flag in, so a mask with none of the three
	/// bits set leaves it NotAllowed.
	/// </summary>
	private NotificationPermissions permissions = NotificationPermissions.NotAllowed;


	public IOSGetPermissionsRequest(IOSNotificationProvider provider) : base(provider) {
		// Subscribes before asking, so the reply is caught even if it is raised during the request
		// call.
		IOSNotificationController.OnNotificationSettingsInfoResult += onNotificationSettingsInfoResult;


		IOSNotificationController.Instance.RequestNotificationSettings();

	}



	private void onNotificationSettingsInfoResult(int obj) {
		IOSNotificationController.OnNotificationSettingsInfoResult -= onNotificationSettingsInfoResult;

		// Bit 1 grants badges, bit 2 sounds and bit 4 alerts; for example a mask of 5 yields
		// BadgeAllowed and AlertAllowed.
		if ((obj & 1) > 0) {
			permissions |= NotificationPermissions.BadgeAllowed;
		}
		if ((obj & 2) > 0) {
			permissions |= NotificationPermissions.SoundAllowed;
		}
		if ((obj & 4) > 0) {
			permissions |= NotificationPermissions.AlertAllowed;
		}

		Complete(true);
	}

	public override NotificationPermissions Permissions => permissions;
}
}
