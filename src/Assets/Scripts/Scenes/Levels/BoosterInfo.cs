/*
 * One booster offered in a level together with its delay, stored as longs under "b" and "d".
 */
using System;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.VarServers.Serialization;

namespace Assets.Scripts.Scenes.Levels
{
    [Serializable]
    public class BoosterInfo : IVarSerializable
    {
        private const string _B_KEY = "b";
        private const string _D_KEY = "d";

        public BoosterType BoosterType;
        public int Delay;

        public Dictionary<string, object> ToDictionary()
        {
            var returnValue = new Dictionary<string, object>();
            returnValue[_B_KEY] = (long)BoosterType;
            returnValue[_D_KEY] = (long)Delay;
            return returnValue;
        }

        public void FromDictionary(Dictionary<string, object> dic)
        {
            BoosterType = (BoosterType)(long)dic[_B_KEY];
            // Both entries must be boxed longs; Delay is narrowed back to int after unboxing.
            Delay = (int)(long)dic[_D_KEY];
        }
    }
}
