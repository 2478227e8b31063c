/*
 * Signals a current user change and names the social platform.
 */
namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms
{
	public delegate void SocialCurrentUserChangedEventHandler(SocialPlatformType platformType);
}
