using System.Collections.Generic;

namespace Assets.ArgoFramework.Scripts.Core.Configuration.DictionarySerialization
{
	/// <summary>
	/// Object convertible to and from a dictionary keyed by integer field keys.
	/// </summary>
	public interface IDicObject
	{
		/// <summary>
		/// Заполняет объект из словаря.
		/// </summary>
		/// <param name="dic">Dic.</param>
		void ParseDic (Dictionary<int, object> dic);

		/// <summary>
		/// Конвертирует объект(или объекты, если есть вложенные сериализуемые объекты)  в словарь.
		/// </summary>
		/// <returns>The dic.</returns>
		Dictionary<int, object> ToDic ();
	}
}
