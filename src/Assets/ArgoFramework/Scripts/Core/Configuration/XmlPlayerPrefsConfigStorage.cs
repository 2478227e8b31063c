namespace Assets.ArgoFramework.Scripts.Core.Configuration
{
    /// <summary>
    /// Configs as XML, in PlayerPrefs.
    /// </summary>
    public class XmlPlayerPrefsConfigStorage : XmlConfigStorage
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
