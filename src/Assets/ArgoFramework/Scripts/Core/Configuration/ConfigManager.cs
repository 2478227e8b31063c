using System;
using ArgoFramework;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.Configuration
{
    public static class ConfigManager
    {
        /// <summary>
        /// Dictionary of known config names and their paths
        /// </summary>
        private static readonly Dictionary<string, ConfigInfo> configInfos = new Dictionary<string, ConfigInfo>();

        /// <summary>
        /// Dictionary of known config storages
        /// </summary>
        private static readonly Dictionary<string, IConfigStorage> configStorages = new Dictionary<string, IConfigStorage>(); 

        /// <summary>
        /// Registers config storage
        /// </summary>
        /// <param name="name">Name of storage format</param>
        /// <param name="storage">Config storage engine</param>
        public static void RegisterStorage(string name, IConfigStorage storage)
        {
            // The first registration wins, and later ones are silently ignored.
            if (!configStorages.ContainsKey(name))
            {
                configStorages.Add(name, storage);
            }
        }

        /// <summary>
        /// Registers a set of config names and their paths
        /// </summary>
        /// <param name="configInfos">Dictionary with config paths</param>
        public static void RegisterConfigInfos(Dictionary<string, ConfigInfo> configInfos)
        {
            foreach (var configInfo in configInfos)
                RegisterConfigInfo(configInfo.Key, configInfo.Value);
        }

        /// <summary>
        /// Registers a config to path
        /// </summary>
        /// <param name="configType">Name of config</param>
        /// <param name="configInfo">Path to config</param>
        public static void RegisterConfigInfo(string configType, ConfigInfo configInfo)
        {
            // Unlike storages, a config name that is registered again replaces the earlier entry.
            configInfos[configType] = configInfo;
        }

        /// <summary>
        /// save config file
        /// </summary>
        public static void SaveConfig(string configType, object newConfig)
        {
            ConfigInfo configInfo;
            if (!configInfos.TryGetValue(configType, out configInfo))
            {
               DebugController.LogWarning("There is no config path for " + configType);
                return;
            }
            Save(configInfo, newConfig);
        }

        /// <summary>
        /// Save config for given params
        /// </summary>
        public static void Save(ConfigInfo configInfo, object newConfig)
        {
            // System configs and unknown formats are skipped without any message.
            if (!configInfo.IsSystem && configStorages.ContainsKey(configInfo.Format))
                configStorages[configInfo.Format].SaveConfig(configInfo, newConfig);
        }

        /// <summary>
        /// Returns a generic config given config name as a specified type
        /// </summary>
        /// <typeparam name="T">Type of generic parameter</typeparam>
        /// <param name="configType">Config stored type</param>
        /// <returns>Config file object as a specified type</returns>
        public static T LoadConfig<T>(string configType) where T : class
        {
            return LoadConfig(configType) as T;
        }

        /// <summary>
        /// Returns a config given config's name
        /// </summary>
        /// <param name="configType">Config stored type</param>
        /// <returns>Config file object</returns>
        public static object LoadConfig(string configType)
        {
            ConfigInfo configInfo;
            if (!configInfos.TryGetValue(configType, out configInfo))
            {
                DebugController.LogWarning("There is no config path for " + configType);
                return null;
            }
            // This is logged at warning level even though it reports a normal load.
            DebugController.LogWarning("Loading " + configType + " config file");
            return Load(configInfo);
        }

        public static object Load(ConfigInfo configInfo)
        {
            if (configStorages.ContainsKey(configInfo.Format))
            {
                var storage = configStorages[configInfo.Format];
                // For file storages, a user config that is missing gives null instead of a load
                // attempt; system configs are always passed to the storage.
                if (!storage.IsFileStorage || configInfo.IsSystem || isFileExists(configInfo.GetFullPath()))
                    return storage.LoadConfig(configInfo);
            }
            else
            {
                DebugController.LogWarning(">>>>>>>>>>>>>>>>>>>>>>>>>No ConfigStorage for " + configInfo.Path + "!");
            }

            return null;
        }

        public static void Remove(ConfigInfo configInfo)
        {
            // Only user configs are deleted, and a missing file is not an error.
            if (!configInfo.IsSystem)
            {
                var savedFileInfo = new FileInfo(configInfo.GetFullPath());
                if (savedFileInfo.Exists)
                {
                    savedFileInfo.Delete();
                }
            }
        }

        private static bool isFileExists(string filePath)
        {
            var savedFileInfo = new FileInfo(filePath);
            return savedFileInfo.Exists;
        }
    }
}
