/*
 * Converts one layout's patterns to and from the dictionary form used for var-server
 * serialization: the layout type as a long under "d" and a list of pattern dictionaries under "s".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.ArgoFramework.Scripts.Core.VarServers.Serialization;
using Assets.Scripts.Scenes.Levels;

namespace Assets.Scripts.Base.Angles
{
	/// <summary>
	/// The spawn patterns of one defence layout, ordered by complexity (the complexity is the
	/// index in Strategies).
	/// </summary>
	[Serializable]
	public class SelectAngleStrategyTemplate : IVarSerializable
	{
		private const string _D_KEY = "d";
		private const string _S_KEY = "s";

		public DefencesGroupType DefencesGroupType;
		public List<AngleStrategy> Strategies = new List<AngleStrategy>();

		public Dictionary<string, object> ToDictionary()
		{
			var dic = new Dictionary<string, object>();
			dic[_D_KEY] = (long)DefencesGroupType;
			dic[_S_KEY] = Strategies.Select(s => (object)s.ToDictionary()).ToList();
			return dic;
		}

		public void FromDictionary(Dictionary<string, object> dic)
		{
			// The type is stored as a long, so it is unboxed to long before the int and enum
			// casts; unboxing it straight to int would throw.
			DefencesGroupType = (DefencesGroupType)(int)(long)dic[_D_KEY];
			Strategies = ((List<object>)dic[_S_KEY]).Select(o => VarSerializableUtils.FromDictionary<AngleStrategy>((Dictionary<string, object>)o)).ToList();
		}
	}
}
