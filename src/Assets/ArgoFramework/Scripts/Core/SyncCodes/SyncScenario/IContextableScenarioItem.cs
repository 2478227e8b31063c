/*
 * A scenario item whose Play receives a scenario context.
 */
namespace Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario
{
	public interface IContextableScenarioItem
	{
		void Play(IScenarioContext scenarioContext);
	}
}
