/*
 * Unlock condition of a level: the number of stars needed and a billing product type, written as
 * longs under "s" and "p".
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.CommonImpl.Billing;
using Assets.ArgoFramework.Scripts.Core.VarServers.Serialization;

namespace Assets.Scripts.Scenes.Levels
{
    [Serializable]
    public class LevelCondition : IVarSerializable
    {
        private const string _S_KEY = "s";
        private const string _P_KEY = "p";

        public int NeedStars;
        public ProductType ProductType;
        #region IVarSerializable implementation

        public Dictionary<string, object> ToDictionary()
        {
            var returnValue = new Dictionary<string, object>();
            returnValue[_S_KEY] = (long)NeedStars;
            returnValue[_P_KEY] = (long)ProductType;
            return returnValue;
        }

        public void FromDictionary(Dictionary<string, object> dic)
        {
            NeedStars = (int)(long)dic[_S_KEY];
            // The value is unboxed as long and narrowed through int before the enum cast, so the
            // stored entry must be a boxed long.
            ProductType = (ProductType)(int)(long)dic[_P_KEY];
        }

        #endregion
    }
}
