/*
 * A scenario item that waits for global game events: each type added through AddGlobalEvent gets a
 * listener sharing one counter, Play starts all listeners, Pause stops them and keeps the count,
 * and Stop also marks the item complete.
 */
using System.Collections.Generic;
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.Events.Core;
using Assets.ArgoFramework.Scripts.Core.Events.Impl.GlobalEvents;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;

namespace Assets.Scripts.CommonImpl.Storyline.Scenarios
{
    /// <summary>
    /// Completes after the given number of events of any of the added types; events are counted
    /// only while it plays.
    /// </summary>
    public class EventWaiter : ILogContext, ISyncScenarioItem
    {
        private readonly int _count;
        private readonly List<IGameEventListener> _listeners = new List<IGameEventListener>();
        private int _current;
        private bool _complete;

        public EventWaiter(int count)
        {
            _count = count;
        }

        public void AddGlobalEvent<TEvent>() where TEvent : GlobalGameEvent
        {
            _listeners.Add(new GlobalGameEventListener<TEvent>(onEvent));
        }

        private void onEvent(GameEvent e)
        {
            // Pre-increment: with a count of 2, the second event makes _current 2 and stops the
            // item; a count of 0 or less still needs one event.
            if (++_current >= _count)
                Stop();
        }

        public bool IsComplete()
        {
            return _complete;
        }

        public void Play()
        {
            // Once complete, playing again does not restart listening.
            if (_complete)
                return;
            foreach (var listener in _listeners)
                listener.StartListening();
        }

        public void Stop()
        {
            _complete = true;
            Pause();
        }

        public void Pause()
        {
            foreach (var listener in _listeners)
                listener.StopListening();
        }
    }
}
