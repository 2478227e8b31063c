using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;

namespace Assets.ArgoFramework.Scripts.Core.Storyline
{
    /// <summary>
    /// One step of a storyline: started by the manager once all its start criteria hold, played as a
    /// SyncScenario of the generated items.
    /// </summary>
    public abstract class StorylineScenario
    {
        public abstract int GetId();

        public abstract int[] UsedDialogs();

        public abstract List<IStorylineCriterion> GetStartCriterions();

        protected abstract List<ISyncScenarioItem> GenerateScenarioItems();

        internal List<ISyncScenarioItem> CreateScenarioItems()
        {
            return GenerateScenarioItems();
        }

        /// <summary>
        /// Cleans up after the scenario was stopped before its end.
        /// </summary>
        public virtual void AfterInterrupt()
        {
        }
    }
}
