/*
 * Lets a time manager be set on an object and read back.
 */
using Assets.ArgoFramework.Scripts.Core.TimeUtils;

namespace Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario
{
	public interface ITimeDependent
	{
		IArgoTimeManager TimeManager { get; set; }
	}
}
