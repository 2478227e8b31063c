/*
 * Notification platforms; Undefined is the default zero value.
 */
namespace Assets.ArgoFramework.Scripts.Core.Notifications
{
	public enum NotificationPlatformType
	{
		Undefined,
		IOS,
		Android
	}
}
