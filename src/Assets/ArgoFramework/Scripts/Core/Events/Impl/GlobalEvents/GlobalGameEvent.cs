using Assets.ArgoFramework.Scripts.Core.Events.Core;

namespace Assets.ArgoFramework.Scripts.Core.Events.Impl.GlobalEvents
{
    /// <summary>
    /// Event raised through GlobalEventManager.
    /// </summary>
    public abstract class GlobalGameEvent : GameEvent
    {
    }
}
