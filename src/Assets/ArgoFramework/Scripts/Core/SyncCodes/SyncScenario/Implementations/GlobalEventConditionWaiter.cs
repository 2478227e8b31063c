/*
 * Counts matching global events of type T through a listener on GlobalEventManager.Instance; each
 * match increments received. The waiter triggers when received reaches count, and it listens only
 * between Play and the next Pause or Stop.
 */
using System;
using Assets.ArgoFramework.Scripts.Core.Events.Core;
using Assets.ArgoFramework.Scripts.Core.Events.Impl.GlobalEvents;

namespace Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations
{
    /// <summary>
    /// Completes once count events of type T that match the predicate have been raised while it played.
    /// </summary>
    public class GlobalEventConditionWaiter<T> : ConditionWaiter where T : GlobalGameEvent
    {
        private readonly int count;
        private readonly IGameEventListener listener;
        /// <summary>
        /// Not reset by Pause, so events counted before a pause still count after it.
        /// </summary>
        private int received;

        public GlobalEventConditionWaiter(Func<T, bool> predicate, int count = 1)
        {
            this.count = count;
            listener = new GameEventListener<T>(GlobalEventManager.Instance, e => received++, predicate);
        }

        public override bool IsTriggered()
        {
            return received >= count;
        }

        public override void Play()
        {
            // A replay after the target was reached counts from zero again; for example, with
            // count 2 and received 2, Play resets received to 0.
            if (IsTriggered())
            {
                received = 0;
            }
            base.Play();
            listener.StartListening();
        }

        public override void Stop()
        {
            base.Stop();
            listener.StopListening();
        }

        public override void Pause()
        {
            base.Pause();
            listener.StopListening();
        }
    }
}
