/*
 * Base for items that finish when a condition becomes true. Subclasses supply IsTriggered, and the
 * check runs lazily inside IsComplete, so completion is only noticed when something polls it.
 */
using ArgoFramework;

namespace Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations
{
    /// <summary>
    /// Item that completes the first time its condition holds while played (checked whenever polled).
    /// </summary>
    public abstract class ConditionWaiter : ILogContext, ISyncScenarioItem, IConditionWaiter
    {
        private bool playing;
        private bool complete;

        public abstract bool IsTriggered();

        public bool IsComplete()
        {
            // Checked only while playing, so a condition that holds during a pause is not recorded
            // until Play is called again.
            if (playing && IsTriggered())
            {
                Stop();
            }
            return complete;
        }

        public virtual void Play()
        {
            complete = false;
            playing = true;
        }

        public virtual void Stop()
        {
            playing = false;
            complete = true;
        }

        public virtual void Pause()
        {
            playing = false;
        }
    }
}
