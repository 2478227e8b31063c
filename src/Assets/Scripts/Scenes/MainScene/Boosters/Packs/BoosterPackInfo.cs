/*
 * Booster pack record: a product type, a count and the booster types it grants. It converts to and
 * from a string-keyed dictionary for the var-server serialization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.ArgoFramework.Scripts.Core.VarServers.Serialization;
using Assets.Scripts.CommonImpl.Billing;

namespace Assets.Scripts.Scenes.MainScene.Boosters.Packs
{
    [Serializable]
    public class BoosterPackInfo : IVarSerializable
    {
        public ProductType ProductType;

        public int Count;

        public List<BoosterType> BoosterTypes;

        #region Implementation of IVarSerializable

        public Dictionary<string, object> ToDictionary() {
            var dic = new Dictionary<string, object>();

            // Keys "p", "c" and "b" hold the values as long, and the booster list as a
            // List<object> of longs; FromDictionary expects exactly these keys and boxed types.
            dic["p"] = (long)ProductType;
            dic["c"] = (long)Count;
            // BoosterTypes must be non-null here.
            dic["b"] = BoosterTypes.Select(b => (object)(long)b).ToList();

            return dic;
        }

        public void FromDictionary(Dictionary<string, object> dic)
        {
            ProductType = (ProductType) (long)dic["p"];
            // A missing key or a value boxed as another type throws instead of falling back to a
            // default.
            Count = (int)(long)dic["c"];
            BoosterTypes = ((List<object>)dic["b"]).Select(o => (BoosterType)(long)o).ToList();
        }

        #endregion
    }
}
