/*
 * Runs server-asset updaters one at a time on a background worker thread, then applies each one
 * back on the Unity main thread. UpdateAssets handles an updater in one of two ways. If the
 * updater was already tried, it executes it at once. Otherwise it queues the updater under the
 * lock, starts a worker if none is running, and starts a coroutine that polls until the updater is
 * tried or the worker has ended, then calls Execute. The queue and the threadRunning flag are
 * shared between the worker and its callers, and both are only touched inside sync.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.ServerAssets.Updaters;
using ArgoFramework;
using System.Threading;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.ServerAssets
{
    public class ServerAssetsManager : Singleton<ServerAssetsManager>
    {
        /// <summary>
        /// Current worker. It is replaced by a new Thread once the old one has been started,
        /// because a Thread object can be started only once.
        /// </summary>
        private Thread thread;
        /// <summary>
        /// True from the moment a worker is started until that worker finds the queue empty. It is
        /// read and written only under sync.
        /// </summary>
        private bool threadRunning;
        private readonly object sync = new object();
        private readonly Queue<ServerAssetsUpdater> updaters = new Queue<ServerAssetsUpdater>();

        public ServerAssetsManager() { }

        protected override void Init(GameObject root)
        {
            // The thread is created here but not started; the first UpdateAssets call starts it.
            thread = createThread();
        }

        private Thread createThread()
        {
            var newThread = new Thread(
                () =>
                {
                    // The thread ends as soon as the queue is empty; the next UpdateAssets call
                    // starts a new one. The queue is checked under the lock, so an updater queued
                    // meanwhile is either taken here or starts that new thread.
                    while (true)
                    {
                        ServerAssetsUpdater updater;
                        lock (sync)
                        {
                            if (updaters.Count == 0)
                            {
                                threadRunning = false;
                                return;
                            }
                            updater = updaters.Dequeue();
                        }
                        DebugController.Log(GetType(), string.Format("start update {0}", updater.GetType().Name));
                        // Runs on the worker thread, not Unity's main thread. The result is
                        // applied later by Execute from the polling coroutine.
                        updater.UpdateAssets();
                    }
                }
            );
            newThread.IsBackground = true;
            return newThread;
        }

        public void UpdateAssets(ServerAssetsUpdater updater)
        {
            DebugController.Log(GetType(), string.Format("start UpdateAssets"));

            // An updater that was already tried skips the queue and the worker, and executes right
            // away on the caller's thread.
            if (updater.UpdatingTried)
            {
                DebugController.Log(GetType(), string.Format("updater.UpdatingTried, try Execute"));
                updater.Execute();
                return;
            }

            DebugController.Log(GetType(), string.Format("!updater.UpdatingTried, try Update"));

            lock (sync)
            {
                updaters.Enqueue(updater);

                if (!threadRunning)
                {
                    // If the stored thread has already left the Unstarted state, a fresh one is
                    // built before Start, because starting it again would throw.
                    if ((thread.ThreadState & ThreadState.Unstarted) == 0) thread = createThread();
                    thread.Start();
                    threadRunning = true;
                    DebugController.Log(GetType(), string.Format("start thread"));
                }
            }

            // The wait starts whether or not a new worker was launched, so each queued updater
            // gets its own Execute.
            StartCoroutine(waitUpdete(updater));
        }

        private IEnumerator waitUpdete(ServerAssetsUpdater updater)
        {
            // IsAlive stops the wait if the worker has ended. In that case Execute still runs even
            // when UpdatingTried is false. This reads the current thread field, which may already
            // hold a newer worker.
            while (!updater.UpdatingTried && thread.IsAlive)
            {
                yield return null;
            }

            DebugController.Log(GetType(), string.Format("updater.UpdatingTried, try Execute"));
            updater.Execute();
        }
    }
}
