/*
 * Scenario item that forwards backend events of type T to a caller's handler and completes after a
 * set number of them, when an optional condition holds, or after an optional timeout. Two
 * listeners are subscribed together: one calls the caller's handler and one counts events to
 * decide completion. Pause unsubscribes both and freezes the timer, and the next Play resubscribes
 * them and lets the same timer coroutine resume. Stop ends listening and the timer in one step.
 */
using System.Collections;
using ArgoFramework;

using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.Events.Core;
using Assets.ArgoFramework.Scripts.Core.Events.Impl.BackendEvents;
using Assets.ArgoFramework.Scripts.Core.TimeUtils;

namespace Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations
{
    public class BackendEventHandlerScenarioItem<T> : ILogContext, ISyncScenarioItem, IConditionWaiter
        where T : BackendEvent
    {
        /// <summary>
        /// Delivers each event to the caller's handler.
        /// </summary>
        protected readonly IGameEventListener listener;
        /// <summary>
        /// Counts events and decides when the item is done.
        /// </summary>
        protected readonly IGameEventListener completelistener;
        private readonly int eventsToStopCount;
        private readonly IConditionWaiter conditionWaiter;
        /// <summary>
        /// Null means there is no timeout and no timer coroutine is started.
        /// </summary>
        private readonly float? maxWaitTime;

        private int currentCount;
        private bool complete;
        private bool isPaused;
        private float elapsedTime;
        private IEnumerator coroutine;
        /// <summary>
        /// True only when the timeout, not an event, completed the item.
        /// </summary>
        private bool endedByTime;

        public BackendEventHandlerScenarioItem(GameEventCollection.EventDelegate<T> eventHandler, int eventsToStopCount,
            IConditionWaiter conditionWaiter = null, float? maxWaitTime = null)
        {
            listener = new BackendGameEventListener<T>(eventHandler);
            completelistener = new BackendGameEventListener<T>(onEvent);
            this.eventsToStopCount = eventsToStopCount;
            this.conditionWaiter = conditionWaiter;
            this.maxWaitTime = maxWaitTime;
            currentCount = 0;
        }

        public bool EndedByTime
        {
            get { return endedByTime; }
        }

        /// <summary>
        /// Either test can end the item. With eventsToStopCount = 3 and no condition waiter, the
        /// third event stops it; with a count of 0 or less, the first event stops it. The condition
        /// is only checked when an event arrives.
        /// </summary>
        protected void onEvent(GameEvent e)
        {
            currentCount++;

            if ((conditionWaiter != null && conditionWaiter.IsTriggered()) || currentCount >= eventsToStopCount)
            {
                Stop();
            }
        }

        public bool IsComplete()
        {
            return complete;
        }

        public void Play()
        {
            listener.StartListening();
            completelistener.StartListening();

            // Resuming after Pause must not start a second timer, because the first one is still
            // waiting in its paused loop.
            if (isPaused)
            {
                isPaused = false;
            }
            else
            {
                if (maxWaitTime != null)
                {
                    coroutine = playCoroutine(maxWaitTime.Value);
                    Singleton<SyncCode>.Instance.StartCoroutine(coroutine);
                }
            }
        }

        public void Stop()
        {
            complete = true;
            listener.StopListening();
            completelistener.StopListening();
            // Stopping the timer here means a Stop triggered by an event prevents a later timeout
            // from setting endedByTime.
            if (coroutine != null)
            {
                Singleton<SyncCode>.Instance.StopCoroutine(coroutine);
            }
        }

        public void Pause()
        {
            isPaused = true;
            listener.StopListening();
            completelistener.StopListening();
        }

        /// <summary>
        /// Lets this item serve as the condition for another waiter: it reports triggered once it
        /// is complete.
        /// </summary>
        public bool IsTriggered()
        {
            return IsComplete();
        }

        /// <summary>
        /// Adds ArgoTime.DeltaTime once per frame while not paused. For example, with a 2-second
        /// limit and a 0.5 delta, the fourth frame brings elapsedTime to 2 and ends the item by
        /// time.
        /// </summary>
        private IEnumerator playCoroutine(float secondsToWait)
        {
            for (; ; )
            {
                // Paused frames add nothing, so time spent paused does not count toward the limit.
                while (isPaused)
                    yield return null;

                elapsedTime += ArgoTime.DeltaTime;
                if (elapsedTime >= secondsToWait)
                {
                    endedByTime = true;
                    Stop();
                    yield break;
                }
                else
                {
                    yield return null;
                }
            }
        }
    }
}
