/*
 * Drives a time-based simulation as a scenario item. Play starts a coroutine on SyncCode that adds
 * each frame's delta to the elapsed time, clamps it to duration and passes it to OnSimulate. A run
 * counter ties each coroutine to the Play that started it: Pause and Stop increment it, so an
 * older coroutine sees the mismatch at its next step and ends. Reaching duration calls Stop and
 * then OnComplete.
 */
using System.Collections;
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.TimeUtils;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenSimulators;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations
{
    /// <summary>
    /// Runs for a duration, feeding the elapsed time to the simulateable every frame (Init at the start of
    /// each run). Time comes from TimeManager if set, else unscaled time if useRealTime, else ArgoTime.
    /// Pause keeps the elapsed time; Play after the end runs again from zero.
    /// </summary>
    public class SimulateScenarioItem : ILogContext, ISyncScenarioItem, ITimeDependent
    {
        private readonly ISimulateable simulateable;
        protected float duration;
        protected bool useRealTime;
        private float time;
        /// <summary>
        /// Incremented by Play, Pause and Stop; a Drive coroutine keeps going only while its own
        /// number still equals this.
        /// </summary>
        private int run;
        private bool playing;
        /// <summary>
        /// False until the first Play, so that Play resets the time and calls OnStart before the
        /// first run.
        /// </summary>
        private bool started;
        private bool complete;

        public SimulateScenarioItem(ISimulateable simulateable, float duration)
        {
            this.simulateable = simulateable;
            this.duration = duration;
        }

        public IArgoTimeManager TimeManager { get; set; }

        public bool IsComplete()
        {
            return complete;
        }

        public void Play()
        {
            if (playing)
            {
                return;
            }
            if (complete || !started)
            {
                time = 0;
                started = true;
                complete = false;
                OnStart();
            }
            playing = true;
            var myRun = ++run;
            // The first step uses a zero delta, so the start state is simulated in the same frame.
            // With a duration of 0 the item completes right here and no coroutine starts.
            if (Step(myRun, 0))
            {
                SyncCode.Instance.StartCoroutine(Drive(myRun));
            }
        }

        public void Stop()
        {
            playing = false;
            complete = true;
            run++;
        }

        public void Pause()
        {
            playing = false;
            run++;
        }

        protected virtual void OnStart()
        {
            if (simulateable != null)
            {
                simulateable.Init();
            }
        }

        protected virtual void OnSimulate(float time)
        {
            if (simulateable != null)
            {
                simulateable.Simulate(time);
            }
        }

        protected virtual void OnComplete()
        {
        }

        private float DeltaTime
        {
            get
            {
                return TimeManager != null ? TimeManager.GetDeltaTime()
                    : useRealTime ? Time.unscaledDeltaTime : ArgoTime.DeltaTime;
            }
        }

        private IEnumerator Drive(int myRun)
        {
            do
            {
                yield return null;
            }
            while (Step(myRun, DeltaTime));
        }

        private bool Step(int myRun, float deltaTime)
        {
            if (myRun != run)
            {
                return false;
            }
            // Clamped so the last frame feeds exactly duration; for example, duration 1, time 0.95
            // and delta 0.1 give 1, not 1.05.
            time = Mathf.Min(time + deltaTime, duration);
            OnSimulate(time);
            // Checked again because OnSimulate may have paused, stopped or replayed this item.
            if (time < duration || myRun != run)
            {
                return myRun == run;
            }
            Stop();
            OnComplete();
            return false;
        }
    }
}
