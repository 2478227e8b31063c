using System.IO;
using ArgoFramework;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.Singletons
{
    /// <summary>
    /// Loads one settings asset from Resources at the folder and file name given by TSettingsPath,
    /// and caches it.
    /// </summary>
    public abstract class SettingsSingleton<TSettings, TSettingsPath> : ScriptableObject
        where TSettings : ScriptableObject
        where TSettingsPath : ISettingsPath, new()
    {
        private static TSettings _instance;

        /// <summary>
        ///     Because Singleton isn't destroyed immediately when . (A very interesting thread at http://forum.unity3d.com/threads/18926-How-to-actually-destroy-a-singleton.)
        ///     it seems that when OnDestroy is called, Unity doesn't consider the script truly destroyed until some unspecified time has passed (i.e. Unity indeed waits for some "garbage collection" criteria to be met).
        ///     This makes sense  the example used at Unity + the first few seconds of applicationQuit should be quite laggy anyway.
        ///     This (applicationIsQuitting Check) is the easiest way to solve the problem.
        /// </summary>
        private static bool applicationIsQuitting = false;

        protected SettingsSingleton()
        {
        }

        public static TSettings Instance
        {
            get
            {
                if (applicationIsQuitting)
                {
                    DebugController.Log<SingletonLogContext>("Instance '" + typeof (TSettings) +
                                                             "' already destroyed on application quit." +
                                                             " Won't create again - returning null.");
                    return null;
                }

                // The cached asset is returned without checking the path again.
                if (_instance != null)
                {
                    return _instance;
                }

                var settingsPath = new TSettingsPath();
                var path = settingsPath.GetFolder();
                if (string.IsNullOrEmpty(path))
                    DebugController.LogError<SingletonLogContext>("path is null or empty");

                var fileName = settingsPath.GetFileName();
                if (string.IsNullOrEmpty(fileName))
                    DebugController.LogError<SingletonLogContext>("file name is null or empty");

                // For example, folder "Settings" and file "Game" give "Settings/Game", the path
                // under Resources without an extension.
                var filePath = path + "/" + fileName;

                _instance = Resources.Load(filePath) as TSettings;
                if (_instance != null)
                {
                    DebugController.Log<SingletonLogContext>("An instance of " + (typeof (TSettings)) + " was loaded.");
                    return _instance;
                }
                // Unlike the MonoBehaviour singletons, a missing asset throws instead of returning
                // null.
                throw new FileNotFoundException(typeof (TSettings) + " not found at " + filePath);
            }
        }

        private void OnDestroy()
        {
            // Only the cached asset sets the quitting flag; other instances of the type can be
            // destroyed freely.
            if (ReferenceEquals(this, Instance))
                applicationIsQuitting = true;
        }
    }
}
