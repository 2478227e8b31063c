/*
 * Holds gift conditions and gift definitions as a settings singleton whose value can be replaced
 * by a var loaded through the framework. Each public accessor prefers the deserialized VarResult
 * and otherwise falls back to local data: conditions come from the serialized field, and gifts
 * come from Gift assets loaded from Resources under Settings/Gifts. Serialize packs the local data
 * into a VarValue dictionary, sending gifts through GiftSerializer, while Deserialize rebuilds a
 * VarValue from Var.Value.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.ArgoFramework.Scripts.Core.VarServers.Serialization;
using Assets.ArgoFramework.Scripts.Core.VarServers.Settings;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.Scripts.Scenes.Gifts.Types;
using UnityEngine;
using UnityEngine.Serialization;

namespace Assets.Scripts.Scenes.Gifts
{
    public class GiftSettings : VarSettingsSingleton<GiftSettings, GiftSettings.Path, Dictionary<string, object>, GiftSettings.VarValue>

    {
        public const string FOLDER_NAME = "Settings/Gifts";

        [FormerlySerializedAs("Conditions")] [SerializeField]
	    private List<GiftCondition> _conditions;

	    public List<GiftCondition> Conditions
	    {
		    get
		    {
			    // Conditions is taken from VarResult whenever one exists, even if its list is
			    // empty; Gifts below instead falls back when the remote list is empty.
			    return VarResult == null ? _conditions : VarResult.Conditions;
		    }
	    }

        private List<Gift> _giftsInternal;

	    public List<IGift> Gifts
        {
            get
            {
                // A null or empty remote list counts as absent, and the local fallback is returned
                // as a new List<IGift> on each call, so callers can change that list without
                // touching the cache.
                return VarResult == null || VarResult.Gifts == null || VarResult.Gifts.Count <= 0
                    ? new List<IGift>(from IGift g in GiftsInternal select g)
                    : VarResult.Gifts;
            }
        }

        private List<Gift> GiftsInternal
        {
            get
            {
                // The cache is refilled from Resources whenever it is null or empty, so an empty
                // folder makes every access call LoadAll again.
                return (_giftsInternal != null && _giftsInternal.Count > 0)
                    ? _giftsInternal
                    : (_giftsInternal = new List<Gift>(Resources.LoadAll<Gift>(FOLDER_NAME)));
            }
        }

        /// <summary>
        /// Maps a gift type to a Resources prefab path; only Booster has an entry.
        /// </summary>
        public static Dictionary<GiftType, string> Subscenes = new Dictionary<GiftType, string>{
            { GiftType.Booster, "Prefabs/Subscenes/BoosterGiftRoot" }
        };

        public override string VarName { get { return "GiftSettings"; } }

        protected override Dictionary<string, object> Serialize()
        {
            var varValue = new VarValue();
            varValue.Conditions = _conditions;
            // Serialization always writes the local data, never VarResult.
            varValue.Gifts = new List<IGift>(from IGift g in GiftsInternal select g);
            return varValue.ToDictionary();
        }

        protected override VarValue Deserialize()
        {
            return VarSerializableUtils.FromDictionary<VarValue>(Var.Value);
        }


        public class Path : ISettingsPath
		{
            public string GetFolder() { return "Settings"; }

            public string GetFileName() { return "GiftSettings"; }
        }

		/// <summary>
		/// Var payload layout: "c" holds the list of condition dictionaries and "g" holds the
		/// GiftSerializer list.
		/// </summary>
		public class VarValue : IVarSerializable
	    {
			private const string _C_KEY = "c";
			private const string _G_KEY = "g";

			public List<GiftCondition> Conditions;
            public List<IGift> Gifts;

		    public Dictionary<string, object> ToDictionary()
		    {
		        var returnValue = new Dictionary<string, object>();
			    returnValue[_C_KEY] = Conditions.Select(c => (object)c.ToDictionary()).ToList();
				returnValue[_G_KEY] = GiftSerializer.Serialize(Gifts);
		        return returnValue;
		    }

		    public void FromDictionary(Dictionary<string, object> dic)
		    {
			    Conditions = ((List<object>)dic[_C_KEY]).Select(o => VarSerializableUtils.FromDictionary<GiftCondition>((Dictionary<string, object>)o)).ToList();
				Gifts = GiftSerializer.Deserialize((List<object>)dic[_G_KEY]);
		    }
		}
	}
}
