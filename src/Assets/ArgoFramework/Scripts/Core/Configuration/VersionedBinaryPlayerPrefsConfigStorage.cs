namespace Assets.ArgoFramework.Scripts.Core.Configuration
{
    /// <summary>
    /// Versioned binary configs, in PlayerPrefs (base64).
    /// </summary>
    public class VersionedBinaryPlayerPrefsConfigStorage : VersionedBinaryConfigStorage
    {
        public override bool IsFileStorage
        {
            get { return false; }
        }

        protected override byte[] Read(ConfigInfo configInfo)
        {
            return ReadPlayerPrefs(configInfo);
        }

        protected override void Write(ConfigInfo configInfo, byte[] data)
        {
            WritePlayerPrefs(configInfo, data);
        }
    }
}
