/*
 * Runs named countdown timers driven by ArgoTime's smoothed delta. Each unpaused timer accumulates
 * time every frame, fires its callback once the total passes its duration, and restarts from zero.
 * With a positive iteration count it is dropped after that many firings; a zero or negative count
 * repeats forever. AddTimer replaces any timer with the same id, the id-less overload builds an id
 * from UniqueTurnIndexFactory, and pausing and removal find timers by id.
 */
using ArgoFramework;
using System;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.UniqueTurnIndices;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.TimeUtils
{
    /// <summary>
    /// Per-timer state: Timer counts up from zero towards TimerDuration and Iteration counts
    /// completed firings.
    /// </summary>
    public class TimersProviderItem
    {
        public string id;

        public float TimerDuration;
        public float Timer;
        public Action Callback;

        public int Iteration;
        /// <summary>
        /// Default -1 means unlimited; any value of zero or below behaves the same, since only
        /// counts above zero are checked.
        /// </summary>
        public int IterationCount = -1;

        public bool Pause;
    }

    public class TimersProvider : Singleton<TimersProvider>
    {
        private List<TimersProviderItem> items = new List<TimersProviderItem>();

        protected override void Init(GameObject root)
        {
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // Drops every pending timer so none of their callbacks can run after the provider is
            // destroyed.
            while (items.Count > 0)
            {
                items.RemoveAt(0);
            }
        }

        private void Update()
        {
            // Callbacks run only after the scan, so a callback that adds or removes timers does
            // not change items mid-loop. Finished timers are removed by reference after all callbacks
            // have run.
            List<Action> playCallbacks = new List<Action>();
            List<TimersProviderItem> removeTimers = new List<TimersProviderItem>();

            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].Pause)
                    continue;

                items[i].Timer += ArgoTime.DeltaTime;
                // Strict comparison, and the overshoot is discarded by the reset; with duration
                // 1.0 and 0.3 s frames the timer fires at 1.2 and restarts from 0, not 0.2. A zero
                // duration fires on every frame with a positive delta.
                if (items[i].Timer > items[i].TimerDuration)
                {
                    playCallbacks.Add(items[i].Callback);
                    items[i].Timer = 0;
                    if (items[i].IterationCount > 0)
                    {
                        items[i].Iteration++;
                        // Example: with IterationCount 3, the third firing makes Iteration 3,
                        // which reaches the count and schedules removal.
                        if (items[i].Iteration >= items[i].IterationCount)
                        {
                            removeTimers.Add(items[i]);
                        }
                    }
                }
            }

            foreach (var callback in playCallbacks)
            {
                if (callback == null)
                {
                    DebugController.LogError("TimersProvider.Update() - null == callback");
                    continue;
                }
                callback();
            }

            foreach (TimersProviderItem removeItem in removeTimers)
            {
                // Removal is by reference, so if a callback replaced this timer by re-adding its
                // id, the new item is a different object and survives.
                items.Remove(removeItem);
            }
        }

        public void AddTimer(string id, float duration, Action callback)
        {
            // Replacing keeps ids unique, which RemoveTimer and PauseTimer rely on since they stop
            // at the first match.
            RemoveTimer(id);
            items.Add(new TimersProviderItem() { id = id, TimerDuration = duration, Callback = callback, IterationCount = -1 });
        }

        public void AddTimer(string id, float duration, int iterationCount, Action callback)
        {
            RemoveTimer(id);
            items.Add(new TimersProviderItem() { id = id, TimerDuration = duration, Callback = callback, IterationCount = iterationCount });
        }

        public void AddTimer(float duration, int iterationCount, Action callback)
        {
            var id = "generated_standart_id_" + UniqueTurnIndexFactory.Instance.GetUniqueTurn();
            RemoveTimer(id);
            items.Add(new TimersProviderItem() { id = id, TimerDuration = duration, Callback = callback, IterationCount = iterationCount });
        }

        /// <summary>
        /// Removes only the first timer with this id; an unknown id changes nothing.
        /// </summary>
        public void RemoveTimer(string id)
        {
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].id == id)
                {
                    items.RemoveAt(i);
                    break;
                }
            }
        }

        public void PauseTimer(string id, bool state)
        {
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].id == id)
                {
                    items[i].Pause = state;
                    break;
                }
            }
        }
    }
}
