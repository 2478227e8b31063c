/*
 * Describes one config: a relative Path, a Format key that selects the storage engine, and the
 * ObjectType to produce. IsSystem makes GetFullPath resolve under Application.dataPath/Resources
 * instead of Application.persistentDataPath.
 */
namespace Assets.ArgoFramework.Scripts.Core.Configuration
{
    public class ConfigInfo
    {
        public bool IsSystem;
        public string Path;
        public string Format = "xml";

        public System.Type ObjectType;

        public string GetFullPath()
        {
            return System.IO.Path.Combine(IsSystem ? System.IO.Path.Combine(UnityEngine.Application.dataPath, "Resources") : UnityEngine.Application.persistentDataPath, this.Path);
        }
    }
}
