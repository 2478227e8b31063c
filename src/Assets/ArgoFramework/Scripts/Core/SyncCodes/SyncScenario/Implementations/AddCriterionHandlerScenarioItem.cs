/*
 * Scenario item that registers one criterion handler with CriterionHandlerManager when played and
 * completes immediately. The complete flag keeps a second Play from registering the same handler
 * again. Pause only logs, and the item cannot be interrupted.
 */
using ArgoFramework;


using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.CriterionHandlers;

namespace Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations
{
    public class AddCriterionHandlerScenarioItem : ILogContext, ISyncScenarioInterruptable
    {
        private bool complete;
        private ICriterionHandler criterionHandler;

        public AddCriterionHandlerScenarioItem(ICriterionHandler criterionHandler)
        {
            complete = false;
            this.criterionHandler = criterionHandler;
        }

        public bool IsComplete()
        {
            return complete;
        }

        public void Play()
        {
            DebugController.Log("-------------------------------------------------AddCriterionHandlerScenarioItem.Play()");
            // Also true if Stop was called before Play, in which case the handler is never added.
            if (complete)
                return;

            Singleton<CriterionHandlerManager>.Instance.AddCriterionHandler(criterionHandler);
            Stop();
        }

        public void Stop()
        {
            complete = true;
        }

        public void Pause()
        {
            DebugController.LogError("AddCriterionHandlerScenarioItem.Pause() - not supported");
        }

        public bool IsCanBeInterrupted()
        {
            return false;
        }
    }
}
