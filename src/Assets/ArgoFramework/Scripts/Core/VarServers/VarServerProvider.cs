/*
 * Abstract base for a remote variable backend. It only stores the typed settings passed to its
 * constructor for subclasses to read, and leaves starting, defining variables, the variables view
 * and the catalog name to them.
 */
using System;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.VarServers.Vars;

namespace Assets.ArgoFramework.Scripts.Core.VarServers
{
	/// <summary>
	/// Base for a remote variable provider with its settings.
	/// </summary>
	public abstract class VarServerProvider<TSettings> : IVarServerProvider
		where TSettings : IVarServerSettings
	{
		protected VarServerProvider (TSettings settings)
		{
			Settings = settings;
		}

		protected TSettings Settings { get; private set; }

		public abstract void TryStart (VarServerEnableEventHadler callback, Action<bool> loadVarsCallback);

		public abstract IServerVar Define (string name, object defaultValue, bool loadOnlyNewVersion, Action<bool> loadCallback);

		public abstract Dictionary<string, string> GetVarsView ();

		public abstract string GetAzureCatalog ();
	}
}
