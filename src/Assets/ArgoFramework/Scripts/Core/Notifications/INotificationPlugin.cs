/*
 * A plugin whose one added member creates a notification provider.
 */
using Assets.ArgoFramework.Scripts.Core.Plugins;

namespace Assets.ArgoFramework.Scripts.Core.Notifications
{
	public interface INotificationPlugin : IPlugin
	{
		INotificationProvider CreateNotificationProvider();
	}
}
