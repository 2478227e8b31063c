/*
 * Queries storyline scenario state by integer id (complete, active, should be started, done) and
 * records a scenario as done.
 */
namespace Assets.ArgoFramework.Scripts.Core.Storyline
{
	public interface IStorylineScenariosManager
	{
		bool IsStorylineScenarioComplete ( int scenarioId );
		bool IsStorylineScenarioActive ( int scenarioId );
		bool IsStorylineScenarioShouldBeStarted ( int scenarioId );
		
		bool IsDone(int scenarioId);
		void SaveAsDone(int scenarioId);
	}
}
