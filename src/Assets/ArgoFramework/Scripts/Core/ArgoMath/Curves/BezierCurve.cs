/*
 * Evaluates a Bezier curve as the sum of its control points, each weighted by a Bernstein
 * polynomial whose coefficient comes from BinomialCoefficient.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.ArgoMath.Curves
{
    public class BezierCurve : AbstractCurve
    {
        public BezierCurve(CurveDataModel model) : base(model)
        {
        }

        public BezierCurve(List<Vector3> controlPoints) : base(new CurveDataModel(controlPoints, CurveType.Bezier))
        {
        }

        /// <summary>
        /// With no control points the sum stays Vector3.zero. With one point, n is 0 and the weight
        /// is 1, so the result is that point.
        /// </summary>
        public override Vector3 GetValue(float time)
        {
            Vector3 ret = Vector3.zero;
            for (int i = 0; i < model.ControlPoints.Count; i++)
            {
                ret += model.ControlPoints[i] * BasisFunction(i, time);
            }

            return ret;
        }

        /// <summary>
        /// For three points n is 2, and at time 0.5 the weights are 1*1*0.25, 2*0.5*0.5 and
        /// 1*1*0.25, that is 0.25, 0.5 and 0.25.
        /// </summary>
        private float BasisFunction(int i, float time)
        {
            int n = (model.ControlPoints.Count - 1);
            return BinomialCoefficient.С(n, i) * Mathf.Pow(time, i) * Mathf.Pow(1 - time, n - i);
        }
    }
}
