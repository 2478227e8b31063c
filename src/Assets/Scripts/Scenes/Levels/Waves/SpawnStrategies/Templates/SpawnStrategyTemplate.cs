/*
 * Describes a whole wave's spawning: cooldown and creep-travel-duration curves, one template per
 * creep type, a list of complexities and a list of ranges. The complexities are cycled by
 * PresetupSpawnStrategy to pick angle patterns. The ranges are cycled by RealTimeSpawnStrategy for
 * first angles. Nested templates serialize as child dictionaries. Integer lists become lists of
 * boxed longs and must come back as List<object> of longs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.ArgoFramework.Scripts.Core.VarServers.Serialization;
using UnityEngine;

namespace Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies.Templates
{
	[Serializable]
	public class SpawnStrategyTemplate : IVarSerializable
	{
		private const string _CD_KEY = "cd";
		private const string _DU_KEY = "du";
		private const string _SS_KEY = "ss";
		private const string _CO_KEY = "co";
		private const string _RA_KEY = "ra";

		public ChangableFieldTemplate Cooldown = new ChangableFieldTemplate();
		public ChangableFieldTemplate Duration = new ChangableFieldTemplate();
		/// <summary>
		/// The order is kept in the built strategies. RealTimeSpawnStrategy offers each tick to
		/// them in this order.
		/// </summary>
		public List<CreepSpawnStrategyTemplate> CreepSpawnStrategies = new List<CreepSpawnStrategyTemplate>();
		[Range(-1, 10)]
		public List<int> Complexities = new List<int> { -1 };

		/// <summary>
		/// Left empty, this makes RealTimeSpawnStrategy choose first angles from any range.
		/// </summary>
		public List<int> Ranges = new List<int>();

		public Dictionary<string, object> ToDictionary()
		{
			var dic = new Dictionary<string, object>();
			dic[_CD_KEY] = Cooldown.ToDictionary();
			dic[_DU_KEY] = Duration.ToDictionary();
			dic[_SS_KEY] = CreepSpawnStrategies.Select(s => (object)s.ToDictionary()).ToList();
			dic[_CO_KEY] = Complexities.Select(i => (object)(long)i).ToList();
			dic[_RA_KEY] = Ranges.Select(i => (object)(long)i).ToList();

			return dic;
		}

		public void FromDictionary(Dictionary<string, object> dic)
		{
			Cooldown = ((Dictionary<string, object>)dic[_CD_KEY]).FromDictionary<ChangableFieldTemplate>();
			Duration = ((Dictionary<string, object>)dic[_DU_KEY]).FromDictionary<ChangableFieldTemplate>();
			// Each list element must itself be a Dictionary<string, object>, or the cast throws.
			CreepSpawnStrategies = ((List<object>)dic[_SS_KEY]).Select(o => ((Dictionary<string, object>)o).FromDictionary<CreepSpawnStrategyTemplate>()).ToList();
			Complexities = ((List<object>)dic[_CO_KEY]).Select(i => (int)(long)i).ToList();
			Ranges = ((List<object>)dic[_RA_KEY]).Select(i => (int)(long)i).ToList();
		}
	}
}
