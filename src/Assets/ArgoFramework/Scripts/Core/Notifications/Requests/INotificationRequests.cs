/*
 * Marker interfaces for add-permissions and remove-notification requests.
 */
using Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests;

namespace Assets.ArgoFramework.Scripts.Core.Notifications.Requests
{
	public interface IAddPermissionsRequest : IRequest
	{
	}

	public interface IRemoveNotificationRequest : IRequest
	{
	}
}
