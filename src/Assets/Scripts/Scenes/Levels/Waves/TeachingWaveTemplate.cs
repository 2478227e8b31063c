/*
 * Pairs a teaching id with a spawn strategy template and a condition template. ToDictionary and
 * FromDictionary nest the two templates as child dictionaries under short keys. TeachingWave
 * compares the id with TeachingDoneIds to skip parts that are finished.
 */
using System;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.VarServers.Serialization;
using Assets.Scripts.Scenes.Levels.Waves.Conditions.Teaching;
using Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies.Templates;

namespace Assets.Scripts.Scenes.Levels.Waves
{
	[Serializable]
	public class TeachingWaveTemplate : IVarSerializable
	{
		private const string _ID_KEY = "id";
		private const string _S_KEY = "s";
		private const string _C_KEY = "c";

		public string Id;
		public SpawnStrategyTemplate SpawnStrategy;
		public TeachingWaveConditionTemplate WaveCondition;

		public Dictionary<string, object> ToDictionary()
		{
			var dic = new Dictionary<string, object>();
			dic[_ID_KEY] = Id;
			dic[_S_KEY] = SpawnStrategy.ToDictionary();
			dic[_C_KEY] = WaveCondition.ToDictionary();

			return dic;
		}

		public void FromDictionary(Dictionary<string, object> dic)
		{
			// The cast needs a string value. A missing key throws KeyNotFoundException.
			Id = (string)dic[_ID_KEY];
			SpawnStrategy = ((Dictionary<string, object>)dic[_S_KEY]).FromDictionary<SpawnStrategyTemplate>();
			WaveCondition = ((Dictionary<string, object>)dic[_C_KEY]).FromDictionary<TeachingWaveConditionTemplate>();
		}
	}
}
