/*
 * Fills a given object from bytes; handed out per type and version.
 */
namespace Assets.ArgoFramework.Scripts.Core.Configuration.BinarySerialization
{
	public interface IVersionDeserializer
	{
		void Deserialize (object obj, byte[] bytes);
	}
}
