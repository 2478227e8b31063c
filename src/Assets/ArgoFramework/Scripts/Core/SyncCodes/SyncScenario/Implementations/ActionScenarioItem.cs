/*
 * Scenario item that runs a single action when played and is complete as soon as that action
 * returns.
 */
using ArgoFramework;

using System;

namespace Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations
{
    public class ActionScenarioItem : ILogContext, ISyncScenarioItem
    {
        private readonly Action action;
        private bool complete;

        public ActionScenarioItem(Action action)
        {
            this.action = action;
        }

        public bool IsComplete()
        {
            return complete;
        }

        public void Play()
        {
            // If the action throws, complete stays false.
            action.Invoke();
            complete = true;
        }

        public void Stop()
        {
        }

        public void Pause()
        {
        }
    }
}
