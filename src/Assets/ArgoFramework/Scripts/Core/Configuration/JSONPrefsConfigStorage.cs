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
    }
}
