/*
 * Global event carrying the name of an external scene and the life-cycle step it reached; both
 * values are fixed at construction and read back through the two getters.
 */
namespace Assets.ArgoFramework.Scripts.Core.Events.Impl.GlobalEvents
{
    /// <summary>
    /// A step in the life of an external (overlay) scene.
    /// </summary>
    public class ExternalSceneLifeCycleEvent : GlobalGameEvent
    {
        private readonly string scene;
        private readonly ExternalSceneLifeCycleEventType eventType;

        public ExternalSceneLifeCycleEvent(string scene, ExternalSceneLifeCycleEventType eventType)
        {
            this.scene = scene;
            this.eventType = eventType;
        }

        public string GetScene()
        {
            return scene;
        }

        public ExternalSceneLifeCycleEventType GetEventType()
        {
            return eventType;
        }
    }
}
