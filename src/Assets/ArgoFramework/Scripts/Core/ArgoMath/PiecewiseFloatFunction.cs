/*
 * Chains BoundedFloatFunction pieces end to end in time. A time value is routed to the piece whose
 * interval contains it and is evaluated at the time elapsed since that piece began. Piece end
 * times are cached in intervalEnds and rebuilt lazily on the next evaluation after MarkAsChanged,
 * which FromDictionary calls. When LoopStartIndex is set, times past the end wrap back into the
 * span running from that piece to the last one. With Smooth set, rebuilding also overwrites each
 * piece's EndValue with the next piece's StartValue.
 */
using System;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenSimulators;
using Assets.ArgoFramework.Scripts.Core.VarServers.Serialization;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.ArgoMath
{
    [Serializable]
    public class PiecewiseFloatFunction : IVarSerializable, IFunction<float>
    {
        public bool Smooth;

		/// <summary>
		/// A value of -1 disables looping; otherwise this is the index of the first piece in the
		/// repeated span.
		/// </summary>
		public int LoopStartIndex = -1;

        public List<BoundedFloatFunction> SubFunctions;

        #region construct

        private const string _Smooth_KEY = "Smooth";
        private const string _LoopStartIndex_KEY = "LoopStartIndex";
        private const string _SubFunctions_KEY = "SubFunctions";

        #endregion

        /// <summary>
        /// Cumulative end times: durations 1, 2, 3 give 1, 3, 6.
        /// </summary>
        private readonly List<float> intervalEnds = new List<float>();

        /// <summary>
        /// Starts true so the first evaluation builds intervalEnds. Edits to SubFunctions are seen
        /// only after MarkAsChanged.
        /// </summary>
        private bool shouldUpdate = true;

        /// <summary>
        /// Used when there are no pieces. Its values and Duration are all 0, so it returns 0 for
        /// any time.
        /// </summary>
        private static readonly BoundedFloatFunction defaultFunction = new BoundedFloatFunction() {Function = new SimulateFunctionProvider()};

        private void Init()
        {
            if (!shouldUpdate)
            {
                return;
            }

            shouldUpdate = false;
            intervalEnds.Clear();

            for (int i = 0; i < SubFunctions.Count; i++)
            {
                intervalEnds.Add(SubFunctions[i].Duration + (i > 0 ? intervalEnds[i - 1] : 0));
            }

            if (Smooth)
            {
                MakeSmooth();
            }
        }

        private BoundedFloatFunction GetSubFunction(float time, out float subFunctionTime)
        {
            subFunctionTime = time;
            if (SubFunctions.Count == 0)
            {
                return defaultFunction;
            }

            Init();

            int loopCount = 0;

            // With ends 1, 3, 6 and LoopStartIndex 1, the loop lasts 5. Time 8 gives loopCount
            // ceil(2/5)=1 and a shifted time of 3, so the scan starts at piece 1, skips it because
            // 3 is not below 3, and picks piece 2 at local time 0.
            if (time > intervalEnds[intervalEnds.Count - 1] && LoopStartIndex >= 0)
            {
                float loopDuration = intervalEnds[intervalEnds.Count - 1] - (LoopStartIndex > 0 ? intervalEnds[LoopStartIndex - 1] : 0);
                loopCount = Mathf.CeilToInt((time - intervalEnds[intervalEnds.Count - 1]) / loopDuration);
                time -= loopDuration * loopCount;
            }

            for (int i = (loopCount > 0 ? LoopStartIndex : 0); i < intervalEnds.Count; i++)
            {
                if (time < intervalEnds[i])
                {
                    if (i > 0)
                    {
                        subFunctionTime = time - intervalEnds[i - 1];
                    }
                    return SubFunctions[i];
                }
            }

            // Reached for times at or past the last end without wrapping. The last piece then
            // clamps to its EndValue, because subFunctionTime still holds the whole time.
            return SubFunctions[SubFunctions.Count - 1];
        }

        public float GetValue(float time)
        {
            float subFunctionTime;
            return GetSubFunction(time, out subFunctionTime).GetValue(subFunctionTime);
        }

        public void MarkAsChanged()
        {
            shouldUpdate = true;
        }

        /// <summary>
        /// Mutates the pieces themselves. When looping, the last piece also ends at the loop-start
        /// piece's StartValue, so the wrap is continuous.
        /// </summary>
        public void MakeSmooth()
        {
            for (int i = 0; i < SubFunctions.Count - 1; i++)
            {
                SubFunctions[i].EndValue = SubFunctions[i + 1].StartValue;
            }
            if (LoopStartIndex >= 0 && SubFunctions.Count > 0)
            {
                SubFunctions[SubFunctions.Count - 1].EndValue = SubFunctions[LoopStartIndex].StartValue;
            }
        }

        #region serialization

        public Dictionary<string, object> ToDictionary()
        {
            Dictionary<string, object> ret = new Dictionary<string, object>();
            ret[_Smooth_KEY] = Smooth;
			ret[_LoopStartIndex_KEY] = LoopStartIndex;
            ret[_SubFunctions_KEY] = SubFunctions.ToObjectList();

            return ret;
        }

        public void FromDictionary(Dictionary<string, object> dic)
        {
            Smooth = Convert.ToBoolean(dic[_Smooth_KEY]);
			LoopStartIndex = Convert.ToInt32(dic[_LoopStartIndex_KEY]);
            SubFunctions = ((List<object>)dic[_SubFunctions_KEY]).FromObjectList<BoundedFloatFunction>();
            MarkAsChanged();
        }

        #endregion
    }
}
