/*
 * Reports the internal Type held by an IoC type entry.
 */
using System;

namespace Assets.ArgoFramework.Scripts.Core.IoC.DataTypes
{
	public interface IIoCTypeData
	{
		Type GetInternalType ();
	}
}
