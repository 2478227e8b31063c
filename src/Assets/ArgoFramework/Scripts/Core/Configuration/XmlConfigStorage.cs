/*
 * Reads and writes a config with an XmlSerializer built for its ObjectType, through an in-memory
 * stream over the bytes the base class reads or writes.
 */
using System.IO;
using System.Xml.Serialization;

namespace Assets.ArgoFramework.Scripts.Core.Configuration
{
    /// <summary>
    /// Configs as XML (XmlSerializer of the config's ObjectType), in files.
    /// </summary>
    public class XmlConfigStorage : ConfigStorage
    {
        protected override object Decode(ConfigInfo configInfo, byte[] data)
        {
            using (var stream = new MemoryStream(data))
            {
                // A new serializer is built on each call; data that does not match ObjectType
                // makes Deserialize throw.
                return new XmlSerializer(configInfo.ObjectType).Deserialize(stream);
            }
        }

        protected override byte[] Encode(ConfigInfo configInfo, object config)
        {
            using (var stream = new MemoryStream())
            {
                new XmlSerializer(configInfo.ObjectType).Serialize(stream, config);
                return stream.ToArray();
            }
        }
    }
}
