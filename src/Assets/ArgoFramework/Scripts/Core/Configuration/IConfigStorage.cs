/*
 * Saves and loads untyped config data keyed by a ConfigInfo.
 */
namespace Assets.ArgoFramework.Scripts.Core.Configuration
{
	public interface IConfigStorage
	{
		bool IsFileStorage { get; }
		void SaveConfig (ConfigInfo configInfo, object data);
		object LoadConfig (ConfigInfo configInfo);
	}
}
