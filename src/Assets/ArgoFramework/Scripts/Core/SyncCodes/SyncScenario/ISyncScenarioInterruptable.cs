/*
 * A scenario item that reports whether it can be interrupted.
 */
namespace Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario
{
	public interface ISyncScenarioInterruptable : ISyncScenarioItem
	{
		bool IsCanBeInterrupted();
	}
}
