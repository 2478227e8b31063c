using System.Collections.Generic;
using System.IO;

namespace Assets.ArgoFramework.Scripts.Core.Configuration.DictionarySerialization.Fields
{
	/// <summary>
	/// One serializable field, stored in a dictionary under its integer Key.
	/// </summary>
	public interface IDicField
	{
		/// <summary>
		/// Keys must be unique within one object, or fields overwrite each other in the dictionary.
		/// </summary>
		int Key { get; }

		object Value { get; set; }

		/// <summary>
		/// Загружает данные в свой Value из словаря.
		/// </summary>
		/// <param name="dic">Dic.</param>
		void LoadFromDic (IDictionary<int, object> dic);

		/// <summary>
		/// Записывает свой Value в словарь.
		/// </summary>
		/// <param name="dic">Dic.</param>
		void WriteToDic (IDictionary<int, object> dic);
	}

	/// <summary>
	/// Reads and writes a dictionary object to a binary stream; Read must mirror Write.
	/// </summary>
	public interface ObjectDicSerializationStrategy<TValue> where TValue : IDicObject
	{
		TValue Read (BinaryReader reader);

		void Write (BinaryWriter writer, TValue value);
	}

}
