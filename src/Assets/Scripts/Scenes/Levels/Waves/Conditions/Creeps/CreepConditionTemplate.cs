using System;
using System.Collections.Generic;
using System.Linq;
using Assets.ArgoFramework.Scripts.Core.VarServers.Serialization;

namespace Assets.Scripts.Scenes.Levels.Waves.Conditions.Creeps
{
    /// <summary>
    /// Star thresholds for one creep type: Stars[i] creeps counted give star i + 1.
    /// </summary>
    [Serializable]
    public class CreepConditionTemplate : IVarSerializable
    {
        private const string _CT_KEY = "ct";
        private const string _S_KEY = "s";

        public CreepType CreepType;
        public List<int> Stars = new List<int>();

        public Dictionary<string, object> ToDictionary()
        {
            var dic = new Dictionary<string, object>();
            dic[_CT_KEY] = (long)CreepType;
            dic[_S_KEY] = Stars.Select(i => (object)(long)i).ToList();
            return dic;
        }

        public void FromDictionary(Dictionary<string, object> dic)
        {
            CreepType = (CreepType)(int)(long)dic[_CT_KEY];
            Stars = ((List<object>)dic[_S_KEY]).Select(i => (int)(long)i).ToList();
        }
    }
}
