/*
 * Keeps device-local settings in PlayerPrefs under fixed keys rather than in the Player save: the
 * current level, the app version at which the game was rated, and notification permission flags
 * and counts. The static constructor subscribes to the app's pause event so PlayerPrefs are saved
 * to disk whenever the app is paused. Setting CurrentLevel also unlocks that level on the Game's
 * Player when the player meets its condition.
 */
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core;
using Assets.ArgoFramework.Scripts.Core.PlatformConfigurations;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.Scripts.Scenes;
using UnityEngine;

namespace Assets.Scripts.CommonImpl.Players
{
    public static class SharedPlayer
    {
        private const string _LEVEL_KEY = "Game:CurrentLevel";
        private const string _RATED_VERSION_KEY = "Game:RatedVersion";
        private const string _NOTIFICATION_PERMS_WAS_REQUESTED_KEY = "Game:NotificationPermsWasRequested";
        private const string _NOTIFICATION_PERMS_WAS_REQUESTED_ON_END_KEY = "Game:NotificationPermsWasRequestedOnEnd";
        private const string _NOTIFICATION_REQUESTS_COUNT_ON_START_KEY = "Game:NotificationRequestsCountOnStart";
        static SharedPlayer()
        {
            var app = Singleton<ArgoApp>.Instance;
            app.ApplicationPause += pause =>
            {
                if (pause)
                {
                    PlayerPrefs.Save();
                }
            };
        }

        /// <summary>
        /// The setter stores the level first, then reads it back and marks it achieved unless it
        /// already is or IsSatisfy rejects it; a level that fails the check is still stored as
        /// current.
        /// </summary>
        public static int CurrentLevel
        {
            get { return PlayerPrefs.GetInt(_LEVEL_KEY, 0); }
            set
            {
                PlayerPrefs.SetInt(_LEVEL_KEY, value);
                if (Singleton<Game>.Instance.Player.LevelResults[CurrentLevel].IsAchieved ||
                    !Singleton<Game>.Instance.Player.IsSatisfy(CurrentLevel))
                {
                    return;
                }
                Singleton<Game>.Instance.Player.LevelResults[CurrentLevel].IsAchieved = true;
            }
        }

        public static string RatedVersion
        {
            get { return PlayerPrefs.GetString(_RATED_VERSION_KEY, string.Empty); }
            set { PlayerPrefs.SetString(_RATED_VERSION_KEY, value); }
        }

        /// <summary>
        /// True when a rated version is stored; on iOS it must also equal the current bundle
        /// version, so on iOS a new version counts as unrated. Setting true stores the current
        /// bundle version, setting false stores an empty string.
        /// </summary>
        public static bool IsRated
        {
            get
            {
                return !string.IsNullOrEmpty(RatedVersion) &&
                    (SettingsSingleton<PlatformSettings, PlatformSettings.PathSettings>.Instance.PlatformType !=
                     PlatformType.IOS ||
                     RatedVersion == SettingsSingleton<PlatformSettings, PlatformSettings.PathSettings>.Instance.BundleVersion);
            }
            set { RatedVersion = value ? SettingsSingleton<PlatformSettings, PlatformSettings.PathSettings>.Instance.BundleVersion : string.Empty; }
        }

        /// <summary>
        /// Booleans are stored as the ints 1 and 0; an unset key reads as 0 and so as false.
        /// </summary>
        public static bool NotificationPermsWasRequested
        {
            get { return System.Convert.ToBoolean(PlayerPrefs.GetInt(_NOTIFICATION_PERMS_WAS_REQUESTED_KEY)); }
            set { PlayerPrefs.SetInt(_NOTIFICATION_PERMS_WAS_REQUESTED_KEY, System.Convert.ToInt32(value)); }
        }

        public static bool NotificationPermsWasRequestedOnEnd
        {
            get { return System.Convert.ToBoolean(PlayerPrefs.GetInt(_NOTIFICATION_PERMS_WAS_REQUESTED_ON_END_KEY)); }
            set { PlayerPrefs.SetInt(_NOTIFICATION_PERMS_WAS_REQUESTED_ON_END_KEY, System.Convert.ToInt32(value)); }
        }

        public static int NotificationRequestsCountOnStart
        {
            get { return PlayerPrefs.GetInt(_NOTIFICATION_REQUESTS_COUNT_ON_START_KEY); }
            set { PlayerPrefs.SetInt(_NOTIFICATION_REQUESTS_COUNT_ON_START_KEY, value); }
        }
    }
}
