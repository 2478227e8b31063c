using System.IO;

namespace Assets.ArgoFramework.Scripts.Core.Configuration.BinarySerialization
{
	/// <summary>
	/// Интерфейс, которому должен удовлетворять каждый объект, который мы
	/// хотим сериализовать с помощью BinarySerializer.
	/// </summary>
	public interface ISerializableObject
	{
		/// <summary>
		/// Write and read must use the same field order, or deserialization misreads bytes.
		/// </summary>
		void Serialize (BinaryWriter writer);

		void Deserialize (BinaryReader reader);

		/// <summary>
		/// Number of bytes the object occupies when serialized.
		/// </summary>
		int StreamSize { get;}
	}
}
