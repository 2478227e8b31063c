/*
 * Maps a platform type to its platform configuration.
 */
namespace Assets.ArgoFramework.Scripts.Core.PlatformConfigurations
{
	public interface IPlatformConfigurationFactory
	{
		PlatformConfiguration GetPlatformConfiguration (PlatformType platformType);
	}
}
