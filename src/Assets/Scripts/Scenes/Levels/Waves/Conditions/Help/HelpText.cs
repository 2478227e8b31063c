/*
 * A timed help message. Entries sort by Time and serialize the time as a double under "t" and the
 * text under "te". On read, the time can be any numeric value that Convert.ChangeType turns into a
 * float, while the text must be a string or null.
 */
using System;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.VarServers.Serialization;

namespace Assets.Scripts.Scenes.Levels.Waves.Conditions.Help
{
	[Serializable]
	public class HelpText: IVarSerializable, IComparable<HelpText>
	{
		private const string _T_KEY = "t";
		private const string _TE_KEY = "te";
		
		public float Time;
		public string Text;

		#region IVarSerializable

		public int CompareTo(HelpText other)
		{
			return Time.CompareTo(other.Time);
		}

		public Dictionary<string, object> ToDictionary()
		{
			var dic = new Dictionary<string, object>();
			dic[_T_KEY] = (double)Time;
			dic[_TE_KEY] = Text;
			
			return dic;
		}

		public void FromDictionary(Dictionary<string, object> dic)
		{
			Time = (float)Convert.ChangeType(dic[_T_KEY], typeof(float));
			Text = (string)dic[_TE_KEY];
		}

		#endregion
	}
}
