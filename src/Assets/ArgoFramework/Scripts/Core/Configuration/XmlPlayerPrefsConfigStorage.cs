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
    }
}
