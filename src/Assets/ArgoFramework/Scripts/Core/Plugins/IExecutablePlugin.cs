namespace Assets.ArgoFramework.Scripts.Core.Plugins
{
	/// <summary>
	/// Сервис каотрый может что-то выполнять на старте.
	/// Например, менеджер бека(песочница).
	/// </summary>
	public interface IExecutablePlugin : IPlugin
	{
		/// <summary>
		/// Plugin that runs work at startup through Start.
		/// </summary>
		void Start ();
	}
}
