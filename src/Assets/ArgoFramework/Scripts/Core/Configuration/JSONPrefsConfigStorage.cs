namespace Assets.ArgoFramework.Scripts.Core.Configuration
{
    /// <summary>
    /// Configs as JSON, in PlayerPrefs.
    /// </summary>
    public class JSONPrefsConfigStorage : JSONConfigStorage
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
