/*
 * Six target platforms; Windows is the default zero value.
 */
namespace Assets.ArgoFramework.Scripts.Core.PlatformConfigurations
{
	public enum PlatformType
	{
		Windows,
		IOS,
		GooglePlay,
		Amazon,
		WebGL,
		Vendor
	}
}
