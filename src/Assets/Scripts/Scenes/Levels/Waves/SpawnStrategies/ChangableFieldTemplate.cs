/*
 * Holds a value that moves from StartValue to EndValue over Duration under a
 * SimulateFunctionProvider, and converts it to and from a string-keyed dictionary. Floats are
 * written as doubles. On reading, Convert.ChangeType turns any convertible stored number back into
 * a float. The function is nested as its own dictionary.
 */
using System;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.ArgoMath;
using Assets.ArgoFramework.Scripts.Core.VarServers.Serialization;

namespace Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies
{
	[Serializable]
	public class ChangableFieldTemplate : IVarSerializable
	{
		private const string _S_KEY = "s";
		private const string _E_KEY = "e";
		private const string _D_KEY = "d";
		private const string _F_KEY = "f";

		public float StartValue;
		public float EndValue;
		public float Duration;
		public SimulateFunctionProvider Function;

		public Dictionary<string, object> ToDictionary()
		{
			var dic = new Dictionary<string, object>();
			dic[_S_KEY] = (double)StartValue;
			dic[_E_KEY] = (double)EndValue;
			dic[_D_KEY] = (double)Duration;
			dic[_F_KEY] = Function.ToDictionary();

			return dic;
		}

		public void FromDictionary(Dictionary<string, object> dic)
		{
			// Convert.ChangeType accepts a boxed double or long alike, so these keys need no exact
			// stored type. A missing key throws KeyNotFoundException.
			StartValue = (float)Convert.ChangeType(dic[_S_KEY], typeof(float));
			EndValue = (float)Convert.ChangeType(dic[_E_KEY], typeof(float));
			Duration = (float)Convert.ChangeType(dic[_D_KEY], typeof(float));
			Function = ((Dictionary<string, object>)dic[_F_KEY]).FromDictionary<SimulateFunctionProvider>();
		}
	}
}
