/*
 * Three scripting backends with explicit numeric values 0, 1 and 2.
 */
namespace Assets.ArgoFramework.Scripts.Core.PlatformConfigurations
{
	public enum ArgoScriptingImplementation
	{
		Mono2x = 0,
		IL2CPP = 1,
		WinRTDotNET = 2
	}
}
