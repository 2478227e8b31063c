/*
 * Waits for any one of several conditions: IsTriggered is true as soon as one of them reports
 * true. Conditions that are also scenario items follow this waiter's Play, Pause and Stop.
 */
using System;

namespace Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations
{
    /// <summary>
    /// Completes when the first of its conditions triggers. Conditions that are items are played with it and
    /// stopped when it completes.
    /// </summary>
    public class FirstCompleteConditionWaiter : ConditionWaiter
    {
        private readonly ICondition[] conditions;

        public FirstCompleteConditionWaiter(params ICondition[] conditions)
        {
            this.conditions = conditions;
        }

        public override bool IsTriggered()
        {
            // An empty array never triggers, because Array.Exists finds nothing in it.
            return Array.Exists(conditions, condition => condition.IsTriggered());
        }

        public override void Play()
        {
            base.Play();
            ForEachItem(item => item.Play());
        }

        public override void Stop()
        {
            base.Stop();
            ForEachItem(item => item.Stop());
        }

        public override void Pause()
        {
            base.Pause();
            ForEachItem(item => item.Pause());
        }

        private void ForEachItem(Action<ISyncScenarioItem> action)
        {
            foreach (var condition in conditions)
            {
                var item = condition as ISyncScenarioItem;
                // Conditions that are not items come out of the cast as null and are passed over,
                // like items that have already finished.
                if (!item.IsNullOrComplete())
                {
                    action(item);
                }
            }
        }
    }
}
