/*
 * A global game event carrying the state a session has just switched to; the state stays settable
 * after construction.
 */
using Assets.ArgoFramework.Scripts.Core.Events.Impl.GlobalEvents;
namespace Assets.Scripts.Scenes.MainScene.Events
{
    public class SessionStateChangedEvent : GlobalGameEvent
    {
        public SessionStateChangedEvent(SessionState newState)
        {
            this.NewState = newState;
        }
        public SessionState NewState { get; set; }
    }
}
