/*
 * Holds the curve type and the control points that the curve classes read.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.ArgoMath.Curves
{
    public class CurveDataModel
    {
        public const string ConfigType = "CurveDataModel";

        public CurveType CurveType;
        public List<Vector3> ControlPoints;

        /// <summary>
        /// The parameterless form starts with an empty list. The other form keeps the caller's list
        /// itself rather than a copy, so later edits to that list show through.
        /// </summary>
        public CurveDataModel()
        {
            ControlPoints = new List<Vector3>();
        }

        public CurveDataModel(List<Vector3> controlPoints, CurveType curveType)
        {
            ControlPoints = controlPoints;
            CurveType = curveType;
        }
    }
}
