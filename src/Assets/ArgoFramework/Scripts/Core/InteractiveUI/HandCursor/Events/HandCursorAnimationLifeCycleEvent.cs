using Assets.ArgoFramework.Scripts.Core.Events.Impl.GlobalEvents;

namespace Assets.ArgoFramework.Scripts.Core.InteractiveUI.HandCursor.Events
{
    /// <summary>
    /// Global event type for hand cursor animation lifecycle, with no data of its own.
    /// </summary>
    public class HandCursorAnimationLifeCycleEvent : GlobalGameEvent
    {
    }
}
