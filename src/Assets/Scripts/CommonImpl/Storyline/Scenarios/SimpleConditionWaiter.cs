/*
 * A ConditionWaiter whose trigger is a caller-given function, called afresh on each IsTriggered
 * call, so the condition can read changing state.
 */
using System;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;

namespace Assets.Scripts.CommonImpl.Storyline.Scenarios
{
    /// <summary>
    /// Completes once the condition holds while played.
    /// </summary>
    public class SimpleConditionWaiter : ConditionWaiter
    {
        private readonly Func<bool> _condition;

        public SimpleConditionWaiter(Func<bool> condition)
        {
            _condition = condition;
        }

        public override bool IsTriggered()
        {
            return _condition();
        }
    }
}
