/*
 * Permission request that subscribes to the settings-info event, asks iOS for notification
 * permissions and then for the current settings, and completes on the first result.
 */
using Assets.ArgoFramework.Scripts.Core.Notifications.Requests;

namespace Assets.Extensions.Argo.IOSNative.NotificationProviders.Requests
{
public class IOSAddPermissionsRequest : AddPermissionsRequest<IOSNotificationProvider, IIOSNotificationSettings>
{
	/// <summary>
	/// Asks the player, then succeeds when any permission is granted.
	/// </summary>
	public IOSAddPermissionsRequest(IOSNotificationProvider provider) : base(provider) {
		// Subscribing before the two calls means a result raised during them still reaches this
		// request.
		IOSNotificationController.OnNotificationSettingsInfoResult += onNotificationSettingsInfoResult;
		IOSNotificationController.Instance.RequestNotificationPermissions();
		IOSNotificationController.Instance.RequestNotificationSettings();
	}

	private void onNotificationSettingsInfoResult(int obj) {
		// Unsubscribing means only the first result completes the request; a nonzero settings
		// value counts as granted.
		IOSNotificationController.OnNotificationSettingsInfoResult -= onNotificationSettingsInfoResult;
		Complete(obj != 0);
	}
}
}
