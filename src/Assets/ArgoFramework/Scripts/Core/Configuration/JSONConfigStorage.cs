using System.Text;

namespace Assets.ArgoFramework.Scripts.Core.Configuration
{
    /// <summary>
    /// Configs as JSON (MiniJSON objects: dictionaries, lists, numbers, strings), in files.
    /// </summary>
    public class JSONConfigStorage : ConfigStorage
    {
        protected override object Decode(ConfigInfo configInfo, byte[] data)
        {
            return MiniJSON.Deserialize(Encoding.UTF8.GetString(data).TrimStart('\uFEFF'));
        }

        protected override byte[] Encode(ConfigInfo configInfo, object config)
        {
            return Encoding.UTF8.GetBytes(MiniJSON.Serialize(config));
        }
    }
}
