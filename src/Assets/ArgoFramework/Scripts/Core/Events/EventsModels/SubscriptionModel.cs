/*
 * Two subscription lifetimes: paired enable/disable or awake/destroy.
 */
namespace Assets.ArgoFramework.Scripts.Core.Events.EventsModels
{
	public enum SubscriptionModel
	{
		ENABLE_DISABLE,
		AWAKE_DESTROY
	}
}
