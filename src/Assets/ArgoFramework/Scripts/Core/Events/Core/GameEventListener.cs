using System;

namespace Assets.ArgoFramework.Scripts.Core.Events.Core
{
    /// <summary>
    /// Calls the handler for events of type T raised on the collection while listening (and passing the
    /// filter, if any).
    /// </summary>
    public class GameEventListener<T> : IGameEventListener where T : GameEvent
    {
        private readonly GameEventCollection events;
        private readonly Action<GameEvent> receive;

        public GameEventListener(GameEventCollection events, GameEventCollection.EventDelegate<T> handler,
            Func<T, bool> filter = null)
        {
            this.events = events;
            receive = e =>
            {
                if (filter == null || filter((T)e))
                {
                    handler((T)e);
                }
            };
        }

        public void StartListening()
        {
            events.Add(typeof(T), receive);
        }

        public void StopListening()
        {
            events.Remove(receive);
        }
    }
}
