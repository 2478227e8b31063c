namespace Assets.ArgoFramework.Scripts.Core.Events.Impl.BackendEvents.BackgroundLoop
{
	/// <summary>
	/// Интерфейс для управления циклом обработки событий с бека.
	/// </summary>
	public interface IBackendEventBackgroundLoop
	{
		/// <summary>
		/// Starts and stops the backend event processing loop.
		/// </summary>
		void StartLoop ();

		void StopLoop ();
	}
}
