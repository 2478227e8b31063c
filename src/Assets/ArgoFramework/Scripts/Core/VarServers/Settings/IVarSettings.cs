/*
 * Named var settings that serialize to an untyped object.
 */
namespace Assets.ArgoFramework.Scripts.Core.VarServers.Settings
{
	public interface IVarSettings
	{
		string VarName { get; }
		object Serialize ();
	}
}
