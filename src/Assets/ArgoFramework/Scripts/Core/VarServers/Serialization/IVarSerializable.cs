/*
 * Converts an object to and from a string-keyed dictionary of objects.
 */
using System.Collections.Generic;

namespace Assets.ArgoFramework.Scripts.Core.VarServers.Serialization
{
	public interface IVarSerializable
	{
		Dictionary<string, object> ToDictionary();
		void FromDictionary(Dictionary<string, object> dic);
	}
}
