using Assets.ArgoFramework.Scripts.Core.Events.Impl.GlobalEvents;

namespace Assets.ArgoFramework.Scripts.Core.Events.Impl.AreaEvents
{
    /// <summary>
    /// Global event from a named input area.
    /// </summary>
    public abstract class AreaGameEvent : GlobalGameEvent
    {
        protected AreaGameEvent(string areaId)
        {
            AreaId = areaId;
        }

        public string AreaId { get; private set; }
    }
}
