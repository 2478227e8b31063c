using Assets.ArgoFramework.Scripts.Core.Events.Impl.GlobalEvents;

namespace Assets.ArgoFramework.Scripts.Core.Storyline
{
    /// <summary>
    /// Raised when a storyline scenario has played to its end.
    /// </summary>
    public class StorylineScenarioCompleteEvent : GlobalGameEvent
    {
        public readonly int ScenarioId;

        public StorylineScenarioCompleteEvent(int scenarioId)
        {
            ScenarioId = scenarioId;
        }
    }
}
