using Assets.ArgoFramework.Scripts.Core.Events.Core;

namespace Assets.ArgoFramework.Scripts.Core.Events.Impl.BackendEvents
{
    /// <summary>
    /// Event from the backend, delivered through BackendEventQueuesManager.
    /// </summary>
    public abstract class BackendEvent : GameEvent
    {
    }
}
