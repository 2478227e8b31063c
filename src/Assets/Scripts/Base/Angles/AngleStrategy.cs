using System;
using System.Collections.Generic;
using System.Linq;
using Assets.ArgoFramework.Scripts.Core.VarServers.Serialization;

namespace Assets.Scripts.Base.Angles
{
	/// <summary>
	/// One spawn pattern: the angle index of each creep in turn (-1 means any free angle) and the
	/// indices of the parts meant for special creeps.
	/// </summary>
	[Serializable]
	public class AngleStrategy : IVarSerializable
	{
		private const string _P_KEY = "p";
		private const string _S_KEY = "s";

		public List<int> Parts = new List<int>();
		public List<int> SpecPartIndicies = new List<int>();

		public Dictionary<string, object> ToDictionary()
		{
			var dic = new Dictionary<string, object>();
			dic[_P_KEY] = Parts.Select(i => (object)(long)i).ToList();
			dic[_S_KEY] = SpecPartIndicies.Select(i => (object)(long)i).ToList();
			return dic;
		}

		public void FromDictionary(Dictionary<string, object> dic)
		{
			Parts = ((List<object>)dic[_P_KEY]).Select(i => (int)(long)i).ToList();
			SpecPartIndicies = ((List<object>)dic[_S_KEY]).Select(i => (int)(long)i).ToList();
		}
	}
}
