/*
 * Social settings exposing the application URL string.
 */
namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms
{
	public interface ISocialSettings
	{
		string ApplicationUrl { get; }
	}
}
