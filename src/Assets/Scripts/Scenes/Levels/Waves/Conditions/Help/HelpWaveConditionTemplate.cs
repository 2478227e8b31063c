/*
 * Serializable settings for a help wave: the duration compared with elapsed time (default 5), the
 * scheduled taps and the scheduled texts. ToDictionary writes the duration as a double under "t"
 * and each list as per-item dictionaries under "ta" and "te". FromDictionary expects each list as
 * a List<object> of Dictionary<string, object> entries and rebuilds every item through the
 * FromDictionary<T> extension.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.ArgoFramework.Scripts.Core.VarServers.Serialization;
using UnityEngine;

namespace Assets.Scripts.Scenes.Levels.Waves.Conditions.Help
{
	[Serializable]
	public class HelpWaveConditionTemplate: IVarSerializable
	{
		public float Time = 5;
		public List<HelpTap> Taps;
		public List<HelpText> Texts;

		private const string _T_KEY = "t";
		private const string _TA_KEY = "ta";
		private const string _TE_KEY = "te";

		#region IVarSerializable

		public Dictionary<string, object> ToDictionary()
		{
			var dic = new Dictionary<string, object>();
			dic[_T_KEY] = (double)Time;
			dic[_TA_KEY] = Taps.Select(t => (object)t.ToDictionary()).ToList();
			dic[_TE_KEY] = Texts.Select(t => (object)t.ToDictionary()).ToList();
			
			return dic;
		}

		public void FromDictionary(Dictionary<string, object> dic)
		{
			Time = (float)Convert.ChangeType(dic[_T_KEY], typeof(float));
			Taps = ((List<object>)dic[_TA_KEY]).Select(o => ((Dictionary<string,object>)o).FromDictionary<HelpTap>()).ToList();
			Texts = ((List<object>)dic[_TE_KEY]).Select(o => ((Dictionary<string,object>)o).FromDictionary<HelpText>()).ToList();
		}

		#endregion
	}
}
