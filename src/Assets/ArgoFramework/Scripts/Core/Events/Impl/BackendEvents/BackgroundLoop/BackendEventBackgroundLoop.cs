/*
 * Base for background loops that own a list of backend event listeners and start or stop them
 * together, in the order derived classes added them to Listeners.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Events.Impl.BackendEvents.Listeners;

namespace Assets.ArgoFramework.Scripts.Core.Events.Impl.BackendEvents.BackgroundLoop
{
    public abstract class BackendEventBackgroundLoop : IBackendEventBackgroundLoop
    {
        /// <summary>
        /// Filled by derived classes; while it is empty, StartLoop and StopLoop do nothing.
        /// </summary>
        protected readonly List<BackendEventListener> Listeners = new List<BackendEventListener>();

        protected BackendEventBackgroundLoop()
        {
        }

        public virtual void StartLoop()
        {
            foreach (var listener in Listeners)
            {
                listener.Start();
            }
        }

        public virtual void StopLoop()
        {
            foreach (var listener in Listeners)
            {
                listener.Stop();
            }
        }
    }
}
