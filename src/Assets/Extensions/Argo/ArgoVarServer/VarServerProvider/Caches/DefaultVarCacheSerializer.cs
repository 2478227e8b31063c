/*
 * Persists the variable cache as a single JSON string in PlayerPrefs under a fixed key, using
 * MiniJSON in both directions.
 */
#region Usings

using Assets.ArgoFramework.Scripts.Core;
using System.Collections.Generic;
using UnityEngine;

#endregion

namespace Assets.Extensions.Argo.ArgoVarServer.VarServerProvider.Caches
{
    public class DefaultVarCacheSerializer : IVarCacheSerializer
    {
        private const string _PREFS_KEY = "argoVars.cache";

        public Dictionary<string, object> LoadCache()
        {
            // With no saved entry the "{}" fallback yields an empty dictionary.
            return (Dictionary<string, object>)MiniJSON.Deserialize(PlayerPrefs.GetString(_PREFS_KEY, "{}"));
        }

        public void SaveCache(Dictionary<string, object> cache)
        {
            // Rewrites the whole cache on each call.
            PlayerPrefs.SetString(_PREFS_KEY, MiniJSON.Serialize(cache));
        }
    }
}
