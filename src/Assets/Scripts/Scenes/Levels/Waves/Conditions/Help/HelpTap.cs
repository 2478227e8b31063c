/*
 * A serializable entry saying when the help hand taps and which booster it taps. Entries sort by
 * Time and round-trip through a dictionary under keys "t" and "b". Time goes through
 * Convert.ChangeType, so any numeric value is accepted, but the booster type must come back as a
 * boxed long.
 */
using System;
using Assets.ArgoFramework.Scripts.Core.VarServers.Serialization;
using System.Collections.Generic;

namespace Assets.Scripts.Scenes.Levels.Waves.Conditions.Help
{
	[Serializable]
	public class HelpTap: IVarSerializable, IComparable<HelpTap>
	{
		private const string _T_KEY = "t";
		private const string _B_KEY = "b";
		
		public float Time;
		public BoosterType BoosterType;

		#region IVarSerializable

		public int CompareTo(HelpTap other)
		{
			return Time.CompareTo(other.Time);
		}

		public Dictionary<string, object> ToDictionary()
		{
			var dic = new Dictionary<string, object>();
			dic[_T_KEY] = (double)Time;
			dic[_B_KEY] = (long)BoosterType;
			
			return dic;
		}

		public void FromDictionary(Dictionary<string, object> dic)
		{
			Time = (float)Convert.ChangeType(dic[_T_KEY], typeof(float));
			BoosterType = (BoosterType)(long)dic[_B_KEY];
		}

		#endregion
	}
}
