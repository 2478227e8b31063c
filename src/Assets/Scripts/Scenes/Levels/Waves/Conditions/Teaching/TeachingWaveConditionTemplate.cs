/*
 * Serializable teaching wave settings: the duration (default 5) and the timed texts. The duration
 * is stored as a double under "t" and the texts as per-text dictionaries under "te". Reading
 * expects a List<object> of Dictionary<string, object> entries there and rebuilds each text
 * through the FromDictionary<T> extension.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.ArgoFramework.Scripts.Core.VarServers.Serialization;

namespace Assets.Scripts.Scenes.Levels.Waves.Conditions.Teaching
{
	[Serializable]
	public class TeachingWaveConditionTemplate: IVarSerializable
	{
		private const string _T_KEY = "t";
		private const string _TE_KEY = "te";
		
		public float Time = 5;
		public List<TeachingText> Texts;

		#region IVarSerializable

		public Dictionary<string, object> ToDictionary()
		{
			var dic = new Dictionary<string, object>();
			dic[_T_KEY] = (double)Time;
			dic[_TE_KEY] = Texts.Select(t => (object)t.ToDictionary()).ToList();
			
			return dic;
		}

		public void FromDictionary(Dictionary<string, object> dic)
		{
			Time = (float)Convert.ChangeType(dic[_T_KEY], typeof(float));
			Texts = ((List<object>)dic[_TE_KEY]).Select(o => ((Dictionary<string,object>)o).FromDictionary<TeachingText>()).ToList();
		}
		#endregion
	}
}
