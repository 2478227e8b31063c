namespace Assets.ArgoFramework.Scripts.Core.Events.Core
{
    /// <summary>
    /// Base of all events; handlers are chosen by the event's runtime type.
    /// </summary>
    public abstract class GameEvent
    {
    }
}
