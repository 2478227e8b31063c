using System.Collections.Generic;

namespace Assets.ArgoFramework.Scripts.Core.Storyline
{
    /// <summary>
    /// The declared storyline scenarios by id, in id order.
    /// </summary>
    public static class StorylineScenariosDeclaration
    {
        public static readonly IDictionary<int, StorylineScenario> ScenariosDeclaration = new SortedDictionary<int, StorylineScenario>();

        public static void AddScenarioDeclaration(StorylineScenario scenario)
        {
            ScenariosDeclaration[scenario.GetId()] = scenario;
        }
    }
}
