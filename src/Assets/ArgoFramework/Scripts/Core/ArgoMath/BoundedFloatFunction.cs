/*
 * Evaluates a float that moves from StartValue to EndValue over Duration, with the shape of that
 * move supplied by a SimulateFunctionProvider. It also converts itself to and from a string-keyed
 * dictionary for var-server serialization.
 */
using System;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.VarServers.Serialization;

namespace Assets.ArgoFramework.Scripts.Core.ArgoMath
{
    [Serializable]
    public class BoundedFloatFunction : IVarSerializable, IFunction<float>
    {
        public const string _S_KEY = "s";
        public const string _E_KEY = "e";
        public const string _D_KEY = "d";
        public const string _F_KEY = "f";

        public float StartValue;
        public float EndValue;
        public float Duration;
        public SimulateFunctionProvider Function;

        /// <summary>
        /// Clamps outside the interval: a time at or below 0 gives StartValue, and a time at or
        /// past Duration gives EndValue, so with Duration 0 any positive time gives EndValue. Only
        /// times strictly inside the interval call Function.
        /// </summary>
        public float GetValue(float time)
        {
            if (time <= 0f)
            {
                return StartValue;
            }

            if (time >= Duration)
            {
                return EndValue;
            }
            
            return Function.SimulateFunction.Invoke(time, StartValue, EndValue, Duration);
        }

        public Dictionary<string, object> ToDictionary()
        {
            Dictionary<string, object> ret = new Dictionary<string, object>();
            // Floats are stored as doubles, and FromDictionary reads them back with
            // Convert.ToSingle, which accepts either type.
            ret[_S_KEY] = (double)StartValue;
            ret[_E_KEY] = (double)EndValue;
            ret[_D_KEY] = (double)Duration;
            ret[_F_KEY] = Function.ToDictionary();

            return ret;
        }

        public void FromDictionary(Dictionary<string, object> dic)
        {
            // Every key must be present, because the dictionary indexer throws when a key is
            // missing.
            StartValue = Convert.ToSingle(dic[_S_KEY]);
            EndValue = Convert.ToSingle(dic[_E_KEY]);
            Duration = Convert.ToSingle(dic[_D_KEY]);
            Function = ((Dictionary<string, object>)dic[_F_KEY]).FromDictionary<SimulateFunctionProvider>();
        }
    }
}
