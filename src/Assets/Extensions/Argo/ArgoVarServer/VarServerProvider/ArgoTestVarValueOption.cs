/*
 * Carries the six string fields of one value option and converts them to and from a string-keyed
 * dictionary under fixed keys. The constructor fills the fields straight from the dictionary it
 * receives.
 */
#region Usings

using Assets.ArgoFramework.Scripts.Core.VarServers.Serialization;
using System;
using System.Collections.Generic;

#endregion

namespace Assets.Extensions.Argo.ArgoVarServer.VarServerProvider
{
    public class ArgoTestVarValueOption : IVarSerializable
    {
        public string Id;
        public string VarName;
        public string VarVersion;
        public string GeoLocation;
        public string VarValueName;
        public string VarValue;

        private const string KEY_ID              = ("Id");
        private const string KEY_VAR_NAME        = ("VarName");
        private const string KEY_VAR_VERSION     = ("VarVersion");
        private const string KEY_GEO_LOCATION    = ("GeoLocation");
        private const string KEY_VAR_VALUE_NAME  = ("VarValueName");
        private const string KEY_VAR_VALUE       = ("VarValue");

        public ArgoTestVarValueOption(Dictionary<string, object> dic)
        {
            FromDictionary(dic);
        }

        /// <summary>
        /// Always writes all six keys, including fields that are null.
        /// </summary>
        public Dictionary<string, object> ToDictionary()
        {
            var dic = new Dictionary<string, object>();
            {
                dic.Add(KEY_ID, Id);
                dic.Add(KEY_VAR_NAME, VarName);
                dic.Add(KEY_VAR_VERSION, VarVersion);
                dic.Add(KEY_GEO_LOCATION, GeoLocation);
                dic.Add(KEY_VAR_VALUE_NAME, VarValueName);
                dic.Add(KEY_VAR_VALUE, VarValue);
            }
            return dic;
        }

        /// <summary>
        /// A missing key becomes an empty string, and a present value goes through
        /// Convert.ToString, so a stored null also reads back as empty and a number 5 reads back as
        /// "5". A null dictionary throws at the first ContainsKey.
        /// </summary>
        public void FromDictionary(Dictionary<string, object> dic)
        {
            Id              = !dic.ContainsKey(KEY_ID)              ? string.Empty : Convert.ToString(dic[KEY_ID]);
            VarName         = !dic.ContainsKey(KEY_VAR_NAME)        ? string.Empty : Convert.ToString(dic[KEY_VAR_NAME]);
            VarVersion      = !dic.ContainsKey(KEY_VAR_VERSION)     ? string.Empty : Convert.ToString(dic[KEY_VAR_VERSION]);
            GeoLocation     = !dic.ContainsKey(KEY_GEO_LOCATION)    ? string.Empty : Convert.ToString(dic[KEY_GEO_LOCATION]);
            VarValueName    = !dic.ContainsKey(KEY_VAR_VALUE_NAME)  ? string.Empty : Convert.ToString(dic[KEY_VAR_VALUE_NAME]);
            VarValue        = !dic.ContainsKey(KEY_VAR_VALUE)       ? string.Empty : Convert.ToString(dic[KEY_VAR_VALUE]);
        }
    }
}
