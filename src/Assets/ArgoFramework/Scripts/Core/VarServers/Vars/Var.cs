using System;

namespace Assets.ArgoFramework.Scripts.Core.VarServers.Vars
{
	/// <summary>
	/// Typed remote variable: holds the default until a provider defines it, then follows the
	/// server value. Non-string values travel as JSON; a server value that does not parse as T is
	/// ignored.
	/// </summary>
	public class Var<T> : IVar
	{
		private readonly bool loadOnlyNewVersion;
		private readonly T defaultValue;
		private IServerVar serverVar;

		public event Action ValueChanged;

		public Var (string name, T defaultValue) : this (name, defaultValue, true)
		{
		}

		public Var (string name, T defaultValue, bool loadOnlyNewVersion)
		{
			Name = name;
			this.defaultValue = defaultValue;
			this.loadOnlyNewVersion = loadOnlyNewVersion;
			Value = defaultValue;
		}

		public string Name { get; private set; }

		public T Value { get; private set; }

		public string ValueGeo {
			get { return serverVar == null ? null : serverVar.ValueGeo; }
		}

		public string ValueName {
			get { return serverVar == null ? null : serverVar.ValueName; }
		}

		public string ValueViewJson {
			get { return MiniJSON.Serialize (Value); }
		}

		public void Define (IVarServerProvider provider, Action<bool> loadCallback)
		{
			var text = defaultValue is string ? (string)(object)defaultValue : MiniJSON.Serialize (defaultValue);
			serverVar = provider.Define (Name, text, loadOnlyNewVersion, loadCallback);
			if (serverVar == null)
				return;
			serverVar.ValueChanged += onServerValueChanged;
			onServerValueChanged ();
		}

		private void onServerValueChanged ()
		{
			var parsed = typeof (T) == typeof (string) ? serverVar.Value : MiniJSON.Deserialize (serverVar.Value);
			if (!(parsed is T))
				return;
			Value = (T)parsed;
			if (ValueChanged != null)
				ValueChanged ();
		}
	}
}
