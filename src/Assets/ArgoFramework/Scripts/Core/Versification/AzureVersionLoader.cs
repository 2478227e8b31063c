/*
 * Fetches a version string from a storage file and publishes it. LoadVersion starts a coroutine on
 * the SyncCode singleton, which downloads from the URL that AzureHelper builds from Catalog and
 * FileName. On success the trimmed text becomes Version and VersionChanged fires; on error the
 * coroutine logs the URL and the error and leaves Version unchanged.
 */
using System;
using System.Collections;
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using AzureCommon;

namespace Assets.ArgoFramework.Scripts.Core.Versification
{
    /// <summary>
    /// Reads the newest published version of the game, a text file FileName of the storage
    /// catalog Catalog (asset Resources/Settings/AzureVersionLoader).
    /// </summary>
    public class AzureVersionLoader : SettingsSingleton<AzureVersionLoader, AzureVersionLoader.Path>
    {
        /// <summary>
        /// Tells SettingsSingleton where the settings asset lives, as a folder and a file name.
        /// </summary>
        public class Path : ISettingsPath
        {
            public string GetFolder() { return "Settings"; }
            public string GetFileName() { return "AzureVersionLoader"; }
        }

        public string Catalog;
        public string FileName;

        public event Action VersionChanged;

        /// <summary>
        /// Null until the file is read.
        /// </summary>
        public string Version { get; private set; }

        public void LoadVersion()
        {
            Singleton<SyncCode>.Instance.StartCoroutine(loadVersion());
        }

        private IEnumerator loadVersion()
        {
            var www = WWWHelper.CreateWWW(AzureHelper.GetFileUrl(Catalog, FileName));
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                DebugController.LogError(string.Format("try load {0}, www return: {1}", www.url, www.error));
                yield break;
            }
            // Trim removes leading and trailing whitespace and line breaks, so listeners get only
            // the version text.
            Version = www.text.Trim();
            if (VersionChanged != null)
                VersionChanged();
        }
    }
}
