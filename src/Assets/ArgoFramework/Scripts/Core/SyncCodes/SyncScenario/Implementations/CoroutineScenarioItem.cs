/*
 * Wraps an IEnumerator as a scenario item that runs as a Unity coroutine on the SyncCode
 * MonoBehaviour. Play builds the routine once through the factory and starts Run, which forwards
 * each yield and marks the item complete when the routine runs out. Pause stops the Unity
 * coroutine but keeps the same enumerator, so the next Play continues from the last yield. Stop
 * does the same and also sets complete.
 */
using System;
using System.Collections;
using ArgoFramework;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations
{
    /// <summary>
    /// Runs a coroutine on SyncCode from Play; complete when it ends. With waitOperations an ISyncOperation
    /// yielded by it is waited for until complete. Pause stops it where it is; Play goes on from there.
    /// </summary>
    public class CoroutineScenarioItem : ILogContext, ISyncScenarioItem
    {
        private readonly Func<IEnumerator> factory;
        private readonly bool waitOperations;
        /// <summary>
        /// Built once and kept across Pause and Play, which lets a paused run resume instead of
        /// restarting.
        /// </summary>
        private IEnumerator routine;
        private Coroutine coroutine;
        private bool complete;

        public CoroutineScenarioItem(IEnumerator routine, bool waitOperations)
            : this(() => routine, waitOperations)
        {
        }

        protected CoroutineScenarioItem(Func<IEnumerator> factory, bool waitOperations)
        {
            this.factory = factory;
            this.waitOperations = waitOperations;
        }

        public bool IsComplete()
        {
            return complete;
        }

        public void Play()
        {
            // Prevents a second coroutine from starting while one runs, and prevents a finished
            // item from replaying.
            if (complete || coroutine != null)
            {
                return;
            }
            if (routine == null)
            {
                routine = factory();
            }
            if (routine == null)
            {
                complete = true;
                return;
            }
            MonoBehaviour host = SyncCode.Instance;
            coroutine = host.StartCoroutine(Run());
        }

        public void Stop()
        {
            Pause();
            complete = true;
        }

        public void Pause()
        {
            if (coroutine != null)
            {
                MonoBehaviour host = SyncCode.Instance;
                host.StopCoroutine(coroutine);
                coroutine = null;
            }
        }

        private IEnumerator Run()
        {
            var body = waitOperations ? SyncCodeExtensions.WaitYielded(routine, null) : routine;
            while (body.MoveNext())
            {
                yield return body.Current;
            }
            // Cleared before complete is set, so a later Pause or Stop finds nothing to stop.
            coroutine = null;
            complete = true;
        }
    }
}
