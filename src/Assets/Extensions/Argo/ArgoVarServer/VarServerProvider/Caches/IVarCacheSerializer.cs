/*
 * Loads and saves a string-keyed variable cache as one whole dictionary.
 */
#region Usings

using System.Collections.Generic;

#endregion

namespace Assets.Extensions.Argo.ArgoVarServer.VarServerProvider.Caches
{
    public interface IVarCacheSerializer
    {
        Dictionary<string, object> LoadCache();

        void SaveCache(Dictionary<string, object> cache);
    }
}
