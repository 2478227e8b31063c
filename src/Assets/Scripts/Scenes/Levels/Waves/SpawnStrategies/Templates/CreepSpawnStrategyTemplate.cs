/*
 * Configures one creep type inside a wave. It sets when the creep may first appear (StartFrom), a
 * total cap (Count), the Min–Max window that CreepSpawnStrategy uses for its chance, and the
 * booster that picks the strategy subclass in WaveSpawnStrategyBase. Every value, enums and the
 * bool included, is written as a long. FromDictionary unboxes integer keys as long, so a value
 * stored as a boxed int or double fails the cast.
 */
using System;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.VarServers.Serialization;
using Assets.Scripts.Scenes.Levels.Waves.Conditions.Creeps;
using Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies.Boosters;

namespace Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies.Templates
{
	[Serializable]
	public class CreepSpawnStrategyTemplate : IVarSerializable
	{
		#region consts
		private const string _CT_KEY = "ct";
		private const string _SF_KEY = "sf";
		private const string _CO_KEY = "co";
		private const string _MIN_KEY = "min";
		private const string _MAX_KEY = "max";
		private const string _CC_KEY = "cc";
		private const string _PT_KEY = "pt";
		private const string _BT_KEY = "bt";
		private const string _BAT_KEY = "bat";
		private const string _ACC_KEY = "acc";
		#endregion

		public CreepType CreepType;
		/// <summary>
		/// Global tick number before which this creep is never offered. A value of 0 also turns on
		/// the Min check from the very first tick.
		/// </summary>
		public int StartFrom;
		/// <summary>
		/// Total spawn cap. A value of 0 or less means there is no cap.
		/// </summary>
		public int Count;
		/// <summary>
		/// With Max, this bounds the per-window count: the chance is zero below Min and certain at
		/// Max.
		/// </summary>
		public int Min;
		public int Max;
		public int CoinsCost = 1;
		public PassingType PassingType = PassingType.Catch;
		public CreepBoosterType BoosterType;
		public CreepBoosterActionType BoosterActionType;
		public bool AccelerateBooster = true;

		public Dictionary<string, object> ToDictionary()
		{
			var dic = new Dictionary<string, object>();
			dic[_CT_KEY] = (long)CreepType;
			dic[_SF_KEY] = (long)StartFrom;
			dic[_CO_KEY] = (long)Count;
			dic[_MIN_KEY] = (long)Min;
			dic[_MAX_KEY] = (long)Max;
			dic[_CC_KEY] = (long)CoinsCost;
			dic[_PT_KEY] = (long)PassingType;
			dic[_BT_KEY] = (long)BoosterType;
			dic[_BAT_KEY] = (long)BoosterActionType;
			// Stored as 1 or 0. On reading, Convert.ToBoolean treats any nonzero value as true.
			dic[_ACC_KEY] = Convert.ToInt64(AccelerateBooster);

			return dic;
		}

		public void FromDictionary(Dictionary<string, object> dic)
		{
			CreepType = (CreepType)(int)(long)dic[_CT_KEY];
			StartFrom = (int)(long)dic[_SF_KEY];
			Count = (int)(long)dic[_CO_KEY];
			Min = (int)(long)dic[_MIN_KEY];
			Max = (int)(long)dic[_MAX_KEY];
			CoinsCost = (int)(long)dic[_CC_KEY];
			PassingType = (PassingType)(int)(long)dic[_PT_KEY];
			BoosterType = (CreepBoosterType)(int)(long)dic[_BT_KEY];
			BoosterActionType = (CreepBoosterActionType)(int)(long)dic[_BAT_KEY];
			AccelerateBooster = Convert.ToBoolean(dic[_ACC_KEY]);
		}
	}
}
