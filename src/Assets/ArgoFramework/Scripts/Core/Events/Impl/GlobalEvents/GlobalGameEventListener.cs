/*
 * Listener for global event type T whose handler is attached to GlobalEventManager.Instance
 * instead of a collection the caller chooses.
 */
using Assets.ArgoFramework.Scripts.Core.Events.Core;

namespace Assets.ArgoFramework.Scripts.Core.Events.Impl.GlobalEvents
{
    public class GlobalGameEventListener<T> : GameEventListener<T> where T : GlobalGameEvent
    {
        public GlobalGameEventListener(GameEventCollection.EventDelegate<T> handler)
            : base(GlobalEventManager.Instance, handler)
        {
        }
    }
}
