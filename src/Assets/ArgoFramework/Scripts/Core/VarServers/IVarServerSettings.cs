/*
 * Settings exposing an enumerable of IVar entries.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.VarServers.Vars;

namespace Assets.ArgoFramework.Scripts.Core.VarServers
{
	public interface IVarServerSettings
	{
		IEnumerable<IVar> Vars { get; }
	}
}
