namespace Assets.ArgoFramework.Scripts.Core.Events.Impl.GlobalEvents
{
    /// <summary>
    /// A step in the life of the current scene.
    /// </summary>
    public class SceneLifeCycleEvent : GlobalGameEvent
    {
        private readonly SceneLifeCycleEventType eventType;

        public SceneLifeCycleEvent(SceneLifeCycleEventType eventType)
        {
            this.eventType = eventType;
        }

        public SceneLifeCycleEventType GetEventType()
        {
            return eventType;
        }
    }
}
