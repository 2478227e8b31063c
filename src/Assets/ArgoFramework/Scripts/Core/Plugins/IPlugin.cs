/*
 * Base for plugins; each plugin exposes a string identifier.
 */
namespace Assets.ArgoFramework.Scripts.Core.Plugins
{
	public interface IPlugin
	{
		string Identifier { get; }
	}
}
