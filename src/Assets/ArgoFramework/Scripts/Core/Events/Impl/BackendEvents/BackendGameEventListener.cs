/*
 * Listener for backend event type T whose handler is bound to the shared BackendEventQueuesManager
 * instance, so events of a locked type reach it only after unlocking.
 */
using Assets.ArgoFramework.Scripts.Core.Events.Core;

namespace Assets.ArgoFramework.Scripts.Core.Events.Impl.BackendEvents
{
    public class BackendGameEventListener<T> : GameEventListener<T> where T : BackendEvent
    {
        public BackendGameEventListener(GameEventCollection.EventDelegate<T> handler)
            : base(BackendEventQueuesManager.Instance, handler)
        {
        }
    }
}
