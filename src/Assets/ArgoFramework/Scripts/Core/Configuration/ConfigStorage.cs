using System.IO;
using System.Text;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.Configuration
{
    /// <summary>
    /// A config format over a place. This base keeps configs in files: user configs at
    /// ConfigInfo.GetFullPath(), system configs read from Resources (the Path without its extension);
    /// a storage that is not a file storage keeps them in PlayerPrefs, under the Path as key.
    /// </summary>
    public abstract class ConfigStorage : IConfigStorage
    {
        public virtual bool IsFileStorage
        {
            get { return true; }
        }

        public object LoadConfig(ConfigInfo configInfo)
        {
            var data = Read(configInfo);
            return data == null ? null : Decode(configInfo, data);
        }

        public void SaveConfig(ConfigInfo configInfo, object data)
        {
            Write(configInfo, Encode(configInfo, data));
        }

        /// <summary>
        /// Text formats are kept as text in PlayerPrefs, binary ones as base64.
        /// </summary>
        protected virtual bool IsText
        {
            get { return true; }
        }

        protected abstract object Decode(ConfigInfo configInfo, byte[] data);

        protected abstract byte[] Encode(ConfigInfo configInfo, object config);

        private byte[] Read(ConfigInfo configInfo)
        {
            if (!IsFileStorage)
            {
                return ReadPlayerPrefs(configInfo);
            }
            if (configInfo.IsSystem)
            {
                var path = configInfo.Path;
                var asset = Resources.Load<TextAsset>(Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path)).Replace('\\', '/'));
                return asset == null ? null : asset.bytes;
            }
            var fullPath = configInfo.GetFullPath();
            return File.Exists(fullPath) ? File.ReadAllBytes(fullPath) : null;
        }

        private void Write(ConfigInfo configInfo, byte[] data)
        {
            if (!IsFileStorage)
            {
                WritePlayerPrefs(configInfo, data);
                return;
            }
            var fullPath = configInfo.GetFullPath();
            Directory.CreateDirectory(Path.GetDirectoryName(fullPath));
            File.WriteAllBytes(fullPath, data);
        }

        private byte[] ReadPlayerPrefs(ConfigInfo configInfo)
        {
            if (!PlayerPrefs.HasKey(configInfo.Path))
            {
                return null;
            }
            var text = PlayerPrefs.GetString(configInfo.Path);
            return IsText ? Encoding.UTF8.GetBytes(text) : System.Convert.FromBase64String(text);
        }

        private void WritePlayerPrefs(ConfigInfo configInfo, byte[] data)
        {
            PlayerPrefs.SetString(configInfo.Path, IsText ? Encoding.UTF8.GetString(data) : System.Convert.ToBase64String(data));
            PlayerPrefs.Save();
        }
    }
}
