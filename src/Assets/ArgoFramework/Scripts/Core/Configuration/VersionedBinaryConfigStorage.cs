/*
 * Stores a config as a 4-byte version number followed by the object's own serialized bytes, the
 * number being the one IAppVersionManager gives for the config's type. On load, data carrying that
 * same number goes to the object's Deserialize, and any other number goes to the deserializer the
 * manager returns for it.
 */
using System;
using System.IO;
using Assets.ArgoFramework.Scripts.Core.Configuration.BinarySerialization;
using Assets.ArgoFramework.Scripts.Core.IoC;

namespace Assets.ArgoFramework.Scripts.Core.Configuration
{
    /// <summary>
    /// Configs (ISerializableObject) as binary after the version of their type, in files. Data of an older
    /// version is read by the deserializer registered for that version.
    /// </summary>
    public class VersionedBinaryConfigStorage : ConfigStorage
    {
        /// <summary>
        /// Binary data, so the PlayerPrefs variants keep it as base64.
        /// </summary>
        protected override bool IsText
        {
            get { return false; }
        }

        protected override object Decode(ConfigInfo configInfo, byte[] data)
        {
            var versions = IoCContainer.GetInstance<IAppVersionManager>();
            // Data shorter than four bytes makes BitConverter throw.
            var version = BitConverter.ToInt32(data, 0);
            // ObjectType needs a public parameterless constructor; either path fills this new
            // instance.
            var config = Activator.CreateInstance(configInfo.ObjectType);
            var body = new byte[data.Length - sizeof(int)];
            Array.Copy(data, sizeof(int), body, 0, body.Length);
            if (version == versions.GetVersionFor(configInfo.ObjectType))
            {
                ((ISerializableObject)config).Deserialize(body);
            }
            else
            {
                versions.GetDeserializerFor(configInfo.ObjectType, version).Deserialize(config, body);
            }
            return config;
        }

        protected override byte[] Encode(ConfigInfo configInfo, object config)
        {
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                writer.Write(IoCContainer.GetInstance<IAppVersionManager>().GetVersionFor(configInfo.ObjectType));
                // Write(byte[]) adds no length prefix, so on load the body is simply every byte
                // after the version.
                writer.Write(((ISerializableObject)config).Serialize());
                writer.Flush();
                return stream.ToArray();
            }
        }
    }
}
