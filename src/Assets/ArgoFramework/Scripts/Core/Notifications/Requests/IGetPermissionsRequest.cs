/*
 * A request whose result is a NotificationPermissions value.
 */
using Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests;

namespace Assets.ArgoFramework.Scripts.Core.Notifications.Requests
{
	public interface IGetPermissionsRequest : IRequest
	{
		NotificationPermissions Permissions { get; }
	}
}
