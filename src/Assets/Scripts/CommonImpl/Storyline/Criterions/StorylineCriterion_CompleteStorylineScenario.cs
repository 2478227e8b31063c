/*
 * A storyline criterion on teaching progress: IsCriterion asks TeachingStorylineManager whether
 * one scenario is complete, and its single condition fires on every scenario completion event, not
 * only the one with this id, so IsCriterion alone decides whether the criterion holds.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core;
using Assets.ArgoFramework.Scripts.Core.Events.Core;
using Assets.ArgoFramework.Scripts.Core.Events.Impl.GlobalEvents;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.Storyline;

namespace Assets.Scripts.CommonImpl.Storyline.Criterions
{
    /// <summary>
    /// Holds once the teaching scenario with the given id is complete; re-checked whenever a
    /// scenario completes.
    /// </summary>
    public class StorylineCriterion_CompleteStorylineScenario : IStorylineCriterion
    {
        readonly int scenarioId;

        public StorylineCriterion_CompleteStorylineScenario(int scenarioId)
        {
            this.scenarioId = scenarioId;
        }

        public bool IsCriterion()
        {
            return Singleton<TeachingStorylineManager>.Instance.IsStorylineScenarioComplete(scenarioId);
        }

        /// <summary>
        /// Builds a new condition on each call, so each caller gets a listener of its own.
        /// </summary>
        public List<IStorylineCriterionCondition> GetConditions()
        {
            return new List<IStorylineCriterionCondition> { new ScenarioCompleteCondition() };
        }

        private class ScenarioCompleteCondition : IStorylineCriterionCondition
        {
            public const string SCENARIO_COMPLETE_CRITERION_CONDITION = "SCENARIO_COMPLETE_CRITERION_CONDITION";

            IGameEventListener listener;

            public string ConditionId()
            {
                return SCENARIO_COMPLETE_CRITERION_CONDITION;
            }

            public void StartConditionListening(Callback callback)
            {
                // The callback gets a fixed name rather than the scenario id, and the event itself
                // is not read.
                listener = new GlobalGameEventListener<StorylineScenarioCompleteEvent>(
                    e => callback.Invoke("StorylineCriterion_CompleteStorylineScenario"));
                listener.StartListening();
            }

            public void StopConditionListening()
            {
                // Only valid after StartConditionListening, which is what creates the listener.
                listener.StopListening();
            }
        }
    }
}
