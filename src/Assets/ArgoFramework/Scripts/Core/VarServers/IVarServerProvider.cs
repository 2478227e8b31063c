/*
 * A server variable source. TryStart reports through an enable callback and a bool load callback.
 * Define registers a named var with a default value and a load callback. Vars can be read back as
 * a map of strings.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.VarServers.Vars;
using System;

namespace Assets.ArgoFramework.Scripts.Core.VarServers
{
	public interface IVarServerProvider
	{
		void TryStart ( VarServerEnableEventHadler callback, Action<bool> loadVarsCallback );
		IServerVar Define ( string name, object defaultValue, bool loadOnlyNewVersion, Action<bool> loadCallback );
		Dictionary<string, string> GetVarsView();
		string GetAzureCatalog ();
	}
}
