namespace Assets.ArgoFramework.Scripts.Core.Events.Core
{
	/// <summary>
	/// Базовые методы для игрового события.
	/// </summary>
	public interface IGameEventListener
	{
		/// <summary>
		/// Start and stop must be paired so listeners are not left subscribed.
		/// </summary>
		void StartListening ();

		void StopListening ();
	}
}
