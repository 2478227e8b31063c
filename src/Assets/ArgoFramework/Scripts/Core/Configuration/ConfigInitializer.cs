/*
 * Registers the storage engines under their format names and then registers the built-in config
 * table with ConfigManager. Subclasses override ConfigPaths to supply their own entries.
 */
using System.Collections.Generic;

namespace Assets.ArgoFramework.Scripts.Core.Configuration
{
    public class ConfigInitializer
    {
        #region Constants

        /// <summary>
        /// Format names used as keys when storages are registered. A ConfigInfo's Format must equal
        /// one of them for ConfigManager to find a storage.
        /// </summary>
        public const string JSONFormat = "json";
        public const string JSONPlayerPrefs = "jsonPlayerPrefs";

        public const string XmlFormat = "xml";
        public const string XmlPlayerPrefs = "xmlPlayerPrefs";

        public const string VersionedBinaryFormat = "versionedBinary";
        public const string VersionedBinaryPlayerPrefs = "versionedBinaryPlayerPrefs";

        #endregion

        /// <summary>
        /// Builds a new dictionary on each get. Both entries are system configs read from Resources
        /// with the default "xml" format, which matches XmlFormat.
        /// </summary>
        protected virtual Dictionary<string, ConfigInfo> ConfigPaths
        {
            get
            {
                return new Dictionary<string, ConfigInfo>
                {
                    {
                        "ArgoAtlases",
                        new ConfigInfo
                        {
                        	Path = "Configs/ArgoAtlases.xml",
						    IsSystem = true,
						    ObjectType = typeof(XmlSerializableDictionary<string, AtlasManager.ArgoAtlasInfo>)
                        }
                    },
					{
                        "CurveModelPaths",
                        new ConfigInfo
                        {
                        	Path = "Configs/CurvePaths.xml",
						    IsSystem = true,
						    ObjectType = typeof(List<string>)
						}
					}
                };    
            }
        }

        /// <summary>
        /// Storages are registered before config infos. RegisterStorage ignores a name that is
        /// already registered, so an earlier storage under the same name is kept.
        /// RegisterConfigInfo overwrites by name, so a later entry with the same name replaces an
        /// earlier one.
        /// </summary>
        public virtual void Init()
        {            
            ConfigManager.RegisterStorage(XmlFormat, new XmlConfigStorage());
            ConfigManager.RegisterStorage(VersionedBinaryFormat, new VersionedBinaryConfigStorage());
            ConfigManager.RegisterStorage(VersionedBinaryPlayerPrefs, new VersionedBinaryPlayerPrefsConfigStorage());
            ConfigManager.RegisterStorage(XmlPlayerPrefs, new XmlPlayerPrefsConfigStorage());
            ConfigManager.RegisterStorage(JSONFormat, new JSONConfigStorage());
            ConfigManager.RegisterStorage(JSONPlayerPrefs, new JSONPrefsConfigStorage());

            ConfigManager.RegisterConfigInfos(ConfigPaths);
        }
    }
}
