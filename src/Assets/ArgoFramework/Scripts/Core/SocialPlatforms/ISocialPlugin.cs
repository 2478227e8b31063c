/*
 * A plugin that builds a platform provider from the given social manager.
 */
using Assets.ArgoFramework.Scripts.Core.Plugins;

namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms
{
	public interface ISocialPlugin : IPlugin
	{
		ISocialPlatformProvider CreateSocialPlatformProvider (ISocialManager manager);
	}
}
