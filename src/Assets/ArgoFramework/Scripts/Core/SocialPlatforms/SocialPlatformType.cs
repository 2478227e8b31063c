/*
 * Social platforms; Undefined is the default zero value.
 */
namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms
{
	public enum SocialPlatformType
	{
		Undefined,
		GameCenter,
		GooglePlay,
		Facebook,
		GameCircle
	}
}
