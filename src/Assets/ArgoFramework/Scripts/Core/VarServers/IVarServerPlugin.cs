/*
 * A plugin whose one added member creates a var server provider.
 */
using Assets.ArgoFramework.Scripts.Core.Plugins;

namespace Assets.ArgoFramework.Scripts.Core.VarServers
{
	public interface IVarServerPlugin : IPlugin
	{
		IVarServerProvider CreateVarServerProvider ();
	}
}
