using System;
using System.Collections;
using System.Collections.Generic;
using ArgoFramework;

namespace Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario
{
    /// <summary>
    /// Plays its items one after another; the next one starts in the same frame the previous one completes.
    /// Playing it again after its end starts it from the first item. onStopped(scenario, force) is called
    /// once at the natural end (force false) or on Stop/Interrupt (force true).
    /// </summary>
    public class SyncScenario : ILogContext, ISyncScenarioItem
    {
        private readonly IList<ISyncScenarioItem> items;
        private readonly Action<SyncScenario, bool> onStopped;
        private int index = -1;
        private int run;
        private bool complete;
        private bool interrupted;

        public SyncScenario(params ISyncScenarioItem[] items) : this(items, null)
        {
        }

        public SyncScenario(IList<ISyncScenarioItem> items, Action<SyncScenario, bool> onStopped = null)
        {
            this.items = items ?? new ISyncScenarioItem[0];
            this.onStopped = onStopped;
        }

        public bool IsPlaying { get; private set; }

        private ISyncScenarioItem Current
        {
            get { return index >= 0 && index < items.Count ? items[index] : null; }
        }

        public bool IsComplete()
        {
            return complete;
        }

        public void Play()
        {
            if (IsPlaying)
            {
                return;
            }
            if (complete || index < 0)
            {
                complete = interrupted = false;
                index = 0;
            }
            IsPlaying = true;
            var myRun = ++run;
            if (Current != null)
            {
                Current.Play();
            }
            if (Advance(myRun))
            {
                SyncCode.Instance.StartCoroutine(Drive(myRun));
            }
        }

        public void Stop()
        {
            if (complete)
            {
                return;
            }
            if (Current != null)
            {
                Current.Stop();
            }
            Finish(true);
        }

        public void Pause()
        {
            if (!IsPlaying)
            {
                return;
            }
            IsPlaying = false;
            run++;
            if (Current != null)
            {
                Current.Pause();
            }
        }

        /// <summary>
        /// Stops now, or, when the current item may not be interrupted, as soon as it completes.
        /// </summary>
        public void Interrupt()
        {
            var current = Current as ISyncScenarioInterruptable;
            if (current == null || current.IsCanBeInterrupted())
            {
                Stop();
            }
            else
            {
                interrupted = true;
            }
        }

        private IEnumerator Drive(int myRun)
        {
            do
            {
                yield return null;
            }
            while (Advance(myRun));
        }

        /// <summary>
        /// Moves past complete items, playing each next one. False once the scenario has ended or was paused,
        /// stopped or replayed meanwhile.
        /// </summary>
        private bool Advance(int myRun)
        {
            while (myRun == run && Current.IsNullOrComplete() && index < items.Count)
            {
                if (interrupted)
                {
                    Finish(true);
                    return false;
                }
                index++;
                if (Current != null)
                {
                    Current.Play();
                }
            }
            if (myRun != run)
            {
                return false;
            }
            if (index >= items.Count)
            {
                Finish(false);
                return false;
            }
            return true;
        }

        private void Finish(bool force)
        {
            IsPlaying = false;
            complete = true;
            run++;
            if (onStopped != null)
            {
                onStopped(this, force);
            }
        }
    }
}
