namespace Assets.ArgoFramework.Scripts.Core.Events.Impl.BackendEvents.Listeners
{
    /// <summary>
    /// Background poller of one kind of backend event, run by a BackendEventBackgroundLoop.
    /// </summary>
    public abstract class BackendEventListener
    {
        public abstract void Start();

        public abstract void Stop();
    }
}
