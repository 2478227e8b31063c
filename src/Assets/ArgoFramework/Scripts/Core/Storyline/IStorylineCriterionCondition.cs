/*
 * A condition with an id that can start listening with a callback and stop listening.
 */
namespace Assets.ArgoFramework.Scripts.Core.Storyline
{
	public interface IStorylineCriterionCondition
	{
		string ConditionId();
		void StartConditionListening(Callback callback);
		void StopConditionListening();
	}
}
