/*
 * Base for curves that map a time parameter to a point, each reading its control points from a
 * CurveDataModel.
 */
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.ArgoMath.Curves
{
    public abstract class AbstractCurve
    {
        protected readonly CurveDataModel model;

        protected AbstractCurve(CurveDataModel model)
        {
            this.model = model;
        }

        public abstract Vector3 GetValue(float time);
    }
}
