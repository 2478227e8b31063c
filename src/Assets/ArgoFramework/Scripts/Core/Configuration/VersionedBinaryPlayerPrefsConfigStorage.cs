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
    }
}
