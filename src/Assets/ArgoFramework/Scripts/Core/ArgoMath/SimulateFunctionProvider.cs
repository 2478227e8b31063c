/*
 * Selects the curve shape used by BoundedFloatFunction, chosen by FunctionType: either a named
 * ease from TweenPerformer.Ease or a Unity AnimationCurve. It also serializes that choice to and
 * from a dictionary.
 */
using System;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenSimulators.SimulateFunctions;
using Assets.ArgoFramework.Scripts.Core.VarServers.Serialization;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.ArgoMath
{
    [Serializable]
    public class SimulateFunctionProvider : IVarSerializable
    {
        public SimulateFunctionType FunctionType;

        public EaseType EaseType = EaseType.Linear;

        public AnimationCurve AnimationCurve;

        #region construct

        private const string _F_KEY = "f";
        private const string _E_KEY = "e";
        private const string _A_KEY = "a";

        #endregion

        private ISimulateFunction simulateFunction;

        private bool shouldUpdate;

        /// <summary>
        /// Each read builds a new function from the current fields. Easing wraps the ease found for
        /// EaseType, and any other FunctionType wraps AnimationCurve.
        /// </summary>
        public ISimulateFunction SimulateFunction
        {
            get
            {
                if (FunctionType == SimulateFunctionType.Easing)
                {
                    simulateFunction = new EaseSimulateFunction(TweenPerformer.Ease[EaseType]);
                }
                else
                {
                    simulateFunction = new AnimationCurveSimulateFunction(AnimationCurve);
                }
                shouldUpdate = false;

                return simulateFunction;
            }
        }

        public void MarkAsChanged()
        {
            shouldUpdate = true;
        }

        #region serialization

        public Dictionary<string, object> ToDictionary()
        {
            Dictionary<string, object> ret = new Dictionary<string, object>();
            // Enums are written as int cast to long, and FromDictionary unboxes them as long, so
            // the stored values must be boxed longs when they are read back.
            ret[_F_KEY] = (long)(int)FunctionType;
            ret[_E_KEY] = (long)(int)EaseType;
            ret[_A_KEY] = AnimationCurve.ToList();

            return ret;
        }

        public void FromDictionary(Dictionary<string, object> dic)
        {
            FunctionType = (SimulateFunctionType)(int)(long)dic[_F_KEY];
            EaseType = (EaseType)(int)(long)dic[_E_KEY];
            AnimationCurve = ((List<object>) dic[_A_KEY]).FromList();
        }

        #endregion
    }
}
