/*
 * Kinds of curve. Bezier is zero, so it is the default value.
 */
namespace Assets.ArgoFramework.Scripts.Core.ArgoMath.Curves
{


	public enum CurveType
	{
		Bezier,
        LinearInterpol
    }

}//Assets.ArgoFramework.Scripts.Core.ArgoMath.Curves
