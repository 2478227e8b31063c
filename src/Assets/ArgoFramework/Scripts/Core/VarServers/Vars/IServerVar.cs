/*
 * A loggable server variable exposing string value, ValueGeo and ValueName, and raising
 * ValueChanged.
 */
using System;
using ArgoFramework;

namespace Assets.ArgoFramework.Scripts.Core.VarServers.Vars
{
	public interface IServerVar : ILogContext
	{
		event Action ValueChanged;

		string ValueGeo { get; }

		string ValueName { get; }


		string Value { get; }
	}
}
