using System;
using System.Collections.Generic;

namespace Assets.ArgoFramework.Scripts.Core.Events.Core
{
    /// <summary>
    /// Handlers by event type. Raise calls, synchronously and in the order added, every handler whose type
    /// is the event's type or a base of it.
    /// </summary>
    public class GameEventCollection
    {
        public delegate void EventDelegate<T>(T e) where T : GameEvent;

        private readonly List<KeyValuePair<Type, Action<GameEvent>>> handlers = new List<KeyValuePair<Type, Action<GameEvent>>>();

        public void Add(Type eventType, Action<GameEvent> handler)
        {
            var entry = new KeyValuePair<Type, Action<GameEvent>>(eventType, handler);
            if (!handlers.Contains(entry))
            {
                handlers.Add(entry);
            }
        }

        public void Remove(Action<GameEvent> handler)
        {
            handlers.RemoveAll(entry => entry.Value == handler);
        }

        public virtual void Raise(GameEvent e)
        {
            foreach (var entry in handlers.ToArray())
            {
                // A handler removed by an earlier one during this Raise is not called.
                if (entry.Key.IsInstanceOfType(e) && handlers.Contains(entry))
                {
                    entry.Value(e);
                }
            }
        }
    }
}
