/*
 * Runs a chain of coroutines one at a time on the SyncCode singleton, where each one may queue a
 * follower through the Method setter while it runs. ProcessMethod waits for the current coroutine,
 * promotes the queued one, and stops once nothing is queued.
 */
using System.Collections;
using Assets.ArgoFramework.Scripts.Core.Singletons;

namespace Assets.ArgoFramework.Scripts.Core.SyncCodes
{
    class SafeMethodObject
    {
        private string id;

        private IEnumerator currentMethod;

        private IEnumerator nextMethod;

        public SafeMethodObject(string id, IEnumerator method)
        {
            this.id = id;
            this.currentMethod = method;
        }

        public string Id
        {
            get { return this.id; }
            set { this.id = value; }

        }

        public IEnumerator ProcessMethod()
        {
            while (currentMethod != null)
            {
                // Yielding the started coroutine makes ProcessMethod wait until it finishes before
                // picking up the next one.
                yield return Singleton<SyncCode>.Instance.StartCoroutine(currentMethod);
                this.currentMethod = this.nextMethod != null ? this.nextMethod : null;
                this.nextMethod = null;
            }

            yield break;
        }

        /// <summary>
        /// Reading returns the coroutine that is running, while writing only queues the next one;
        /// writing again before it starts replaces the queued one.
        /// </summary>
        public IEnumerator Method
        {
            get { return currentMethod; }
            set { this.nextMethod = value; }
        }

    }
}
