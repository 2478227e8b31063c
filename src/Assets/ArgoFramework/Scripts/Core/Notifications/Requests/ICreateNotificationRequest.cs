/*
 * A scheduling request whose result is a string ID.
 */
using Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests;

namespace Assets.ArgoFramework.Scripts.Core.Notifications.Requests
{
	public interface ICreateNotificationRequest : IRequest
	{
		string ID { get; }
	}
}
