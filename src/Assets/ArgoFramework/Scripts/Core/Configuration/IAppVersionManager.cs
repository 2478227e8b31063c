using Assets.ArgoFramework.Scripts.Core.Configuration.BinarySerialization;
using System;

namespace Assets.ArgoFramework.Scripts.Core.Configuration
{
	/// <summary>
	/// Maps saved types to version numbers and per-version deserializers, so older saved bytes can
	/// still be read.
	/// </summary>
	public interface IAppVersionManager
	{
		/// <summary>
		/// Использовать только тогда, когда нет доступа к VersionInfo.
		/// Либо когда логично получать версию без описания. Например версия стека
		/// сохранения.
		/// </summary>
		/// <param name="type">Type.</param>
		int GetVersionFor (Type type);

		/// <summary>
		/// Регистрирует версию для описания сохраняемого класса.
		/// </summary>
		/// <param name="version">Version.</param>
		void RegisterVersionFor<T> (int version);

		/// <summary>
		/// Регистрирует декодер для данной версии.
		/// </summary>
		/// <param name="version">Version.</param>
		/// <param name="versionDeserializer">Version deserializer.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		void RegisterDeserializerFor<T> (int version, VersionDeserializer<T> versionDeserializer);

		/// <summary>
		/// Получить декодер для типа и для данной версии.
		/// </summary>
		/// <returns>The deserializer for.</returns>
		/// <param name="version">Version.</param>
		/// <param name="type">Type.</param>
		IVersionDeserializer GetDeserializerFor (Type type, int version);
	}
}
