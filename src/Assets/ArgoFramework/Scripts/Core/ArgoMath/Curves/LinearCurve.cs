/*
 * Walks a polyline through the control points at constant speed, treating time 0 to 1 as the
 * fraction of the polyline's total length.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.ArgoMath.Curves
{
    public class LinearCurve : AbstractCurve
    {
        /// <summary>
        /// Total polyline length, computed once in the constructor, so control points changed
        /// afterwards are not reflected in it.
        /// </summary>
        private float sumLength;

        public LinearCurve(List<Vector3> controlPoints) : this(new CurveDataModel(controlPoints, CurveType.LinearInterpol))
        {
        }

        public LinearCurve(CurveDataModel model) : base(model)
        {
            sumLength = 0;
            for (int i = 1; i < model.ControlPoints.Count; i++)
            {
                sumLength += (model.ControlPoints[i] - model.ControlPoints[i - 1]).magnitude;
            }
        }

        /// <summary>
        /// For points (0,0,0), (3,0,0), (3,4,0) the length is 7. Time 0.5 gives a distance of 3.5,
        /// which passes the 3-long first segment and ends 0.5 along the second, at (3,0.5,0). Times
        /// beyond 1 stop at the last point.
        /// </summary>
        public override Vector3 GetValue(float time)
        {
            if (model.ControlPoints.Count == 0)
            {
                return Vector3.zero;
            }

            Vector3 ret = model.ControlPoints[0];
            float distance = time * sumLength;
            for (int i = 1; i < model.ControlPoints.Count; i++)
            {
                Vector3 diff = model.ControlPoints[i] - model.ControlPoints[i - 1];
                float magnitude = diff.magnitude;
                if (distance > magnitude)
                {
                    ret = model.ControlPoints[i];
                    distance -= magnitude;
                }
                else
                {
                    ret += diff.normalized * distance;
                    break;
                }
            }

            return ret;
        }
    }
}
