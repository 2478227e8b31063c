/*
 * Loads a string-keyed dictionary from its serializer on first access and keeps it in memory. Each
 * change that alters the contents writes the whole dictionary back through the serializer.
 */
#region Usings

using System.Collections.Generic;

#endregion

namespace Assets.Extensions.Argo.ArgoVarServer.VarServerProvider.Caches
{
    public class VarCache
    {
        private readonly IVarCacheSerializer serializer;
        private Dictionary<string, object> data;

        public VarCache(IVarCacheSerializer serializer)
        {
            this.serializer = serializer;
        }

        public object this[string key]
        {
            get
            {
                var data = getData();
                // Throws for a missing key, so callers check ContainsKey first.
                return data[key];    
            }
            set
            {
                // Assigning a value equal to the stored one returns without saving, so
                // republishing an unchanged value costs no write.
                if (ContainsKey(key) && Equals(getData()[key], value))
                {
                    return;
                }
                getData()[key] = value; 
                serializer.SaveCache(getData());
            }
        }

        public bool ContainsKey(string key)
        {
            return getData().ContainsKey(key);
        }

        public bool Remove(string key)
        {
            // Saves only when a key was actually removed.
            var success = getData().Remove(key);
            if (success)
            {
                serializer.SaveCache(getData());
            }
            return success; 
        }

        private Dictionary<string,object> getData()
        {
            if (data != null)
            {
                return data;
            }
            data = serializer.LoadCache();
            return data;
        }
    }
}
