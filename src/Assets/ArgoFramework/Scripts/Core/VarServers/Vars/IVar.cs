/*
 * A var that defines itself against a provider, reports the load through a bool callback, and
 * exposes its name and string values.
 */
using System;

namespace Assets.ArgoFramework.Scripts.Core.VarServers.Vars
{
	public interface IVar
	{
		event Action ValueChanged;

		void Define(IVarServerProvider provider, Action<bool> loadCallback);

		string Name { get; }

		string ValueGeo { get; }

		string ValueName { get; }

		string ValueViewJson { get; }
	}
}
