/*
 * Supplies delta time and fixed delta time as floats.
 */
namespace Assets.ArgoFramework.Scripts.Core.TimeUtils
{
	public interface IArgoTimeManager
	{
		float GetDeltaTime ();

		float GetFixedDeltaTime ();
	}
}
