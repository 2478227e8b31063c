/*
 * Carries the names of the subscenes concerned and the lifecycle step, both set only in the
 * constructor. The array is stored as passed, so later changes to it by the caller show through
 * SubscenesNames.
 */
using Assets.ArgoFramework.Scripts.Core.Events.Impl.GlobalEvents;

namespace Assets.ArgoFramework.Scripts.Core.SubsceneManager.Events
{
    /// <summary>
    /// Raised by SubsceneManager around showing and fading subscenes.
    /// </summary>
    public class SubsceneLifeCycleEvent : GlobalGameEvent
    {
        public SubsceneLifeCycleEvent(string[] subscenesNames, SubsceneLifeCycleEventType eventType)
        {
            SubscenesNames = subscenesNames;
            EventType = eventType;
        }

        public string[] SubscenesNames { get; private set; }

        public SubsceneLifeCycleEventType EventType { get; private set; }
    }
}
