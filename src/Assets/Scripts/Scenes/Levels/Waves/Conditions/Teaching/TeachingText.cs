/*
 * A timed teaching message with an optional booster type. Entries sort by Time and serialize under
 * "t" (time as a double), "te" (text) and "b" (booster type as a long). Reading accepts any
 * numeric time that Convert.ChangeType can convert, but the booster type must be a boxed long.
 */
using System;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.VarServers.Serialization;

namespace Assets.Scripts.Scenes.Levels.Waves.Conditions.Teaching
{
	[Serializable]
	public class TeachingText: IVarSerializable, IComparable<TeachingText>
	{
		private const string _T_KEY = "t";
		private const string _TE_KEY = "te";
		private const string _B_KEY = "b";
		
		public float Time;
		[UnityEngine.TextArea]
		public string Text;
		public BoosterType BoosterType;

		public TeachingText()
		{
			
		}

		/// <summary>
		/// Конструктор для объединения нескольких TeachingWaveConditionTemplate
		/// </summary>
		/// <param name="template">TeachingWave со временем 0</param>
		/// <param name="timeOffset">Смещение времени для всех TeachingText</param>
		public TeachingText(TeachingText template, float timeOffset)
		{
			// Example: a template time of 2 with an offset of 10 gives a time of 12, and the text
			// and booster type are copied unchanged.
			Time = template.Time + timeOffset;
			Text = template.Text;
			BoosterType = template.BoosterType;
		}

		#region IVarSerializable

		public int CompareTo(TeachingText other)
		{
			return Time.CompareTo(other.Time);
		}

		public Dictionary<string, object> ToDictionary()
		{
			var dic = new Dictionary<string, object>();
			dic[_T_KEY] = (double)Time;
			dic[_TE_KEY] = Text;
			dic[_B_KEY] = (long)BoosterType;
			
			return dic;
		}

		public void FromDictionary(Dictionary<string, object> dic)
		{
			Time = (float)Convert.ChangeType(dic[_T_KEY], typeof(float));
			Text = (string)dic[_TE_KEY];
			BoosterType = (BoosterType)(long)dic[_B_KEY];
		}
		#endregion
	}
}
