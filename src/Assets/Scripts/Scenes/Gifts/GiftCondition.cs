using System;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.ArgoMath;
using Assets.ArgoFramework.Scripts.Core.VarServers.Serialization;

namespace Assets.Scripts.Scenes.Gifts
{
    /// <summary>
    /// Условия достижения подарка
    /// </summary>
    [Serializable]
    public class GiftCondition : IVarSerializable
    {
        /// <summary>
        /// Функция времени появления подарка
        /// </summary>
        public BoundedFloatFunction TimeFunction;

        /// <summary>
        /// Функция, показывающая, сколько преград требуется для появления подарка
        /// </summary>
        public BoundedFloatFunction NeedFunction;

        /// <summary>
        /// Начиная с какого индекса действуют данные параметры
        /// </summary>
        public int FromIndex;
        
        private const string _F_KEY = "f";
        private const string _N_KEY = "n";
        private const string _T_KEY = "t";

        public Dictionary<string, object> ToDictionary()
        {
            var dic = new Dictionary<string, object>();
            // FromIndex is boxed as long because FromDictionary unboxes it through long.
            dic[_F_KEY] = (long)FromIndex;
            dic[_N_KEY] = NeedFunction.ToDictionary();
            dic[_T_KEY] = TimeFunction.ToDictionary();
            return dic;
        }

        public void FromDictionary(Dictionary<string, object> dic)
        {
            FromIndex = (int)(long)dic[_F_KEY];
            // Both functions must be present as nested dictionaries; a missing key throws.
            NeedFunction = VarSerializableUtils.FromDictionary<BoundedFloatFunction>((Dictionary<string, object>)dic[_N_KEY]);
            TimeFunction = VarSerializableUtils.FromDictionary<BoundedFloatFunction>((Dictionary<string, object>)dic[_T_KEY]);
        }
    }
}
