using Assets.ArgoFramework.Scripts.Core.Events.Core;
using Assets.ArgoFramework.Scripts.Core.Events.Impl.GlobalEvents;

namespace Assets.ArgoFramework.Scripts.Core.Events.Impl.AreaEvents
{
    /// <summary>
    /// Listens to the events of type T from one area only.
    /// </summary>
    public class AreaGameEventListener<T> : GameEventListener<T> where T : AreaGameEvent
    {
        public AreaGameEventListener(string areaId, GameEventCollection.EventDelegate<T> handler)
            : base(GlobalEventManager.Instance, handler, e => e.AreaId == areaId)
        {
        }
    }
}
