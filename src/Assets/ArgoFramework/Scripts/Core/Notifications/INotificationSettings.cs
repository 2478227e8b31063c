namespace Assets.ArgoFramework.Scripts.Core.Notifications
{
	/// <summary>
	/// Settings of one notification platform.
	/// </summary>
	public interface INotificationSettings
	{
	}
}
