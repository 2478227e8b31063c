/*
 * Provides the Google Play Games leaderboard and achievement IDs keyed by the shared
 * LeaderboardType and AchievementKey enums, plus an app ID and a flag passed in by the creator.
 * ICreepSocialSettings gets the keyed dictionaries directly. IGooglePlaySocialSettings gets both
 * maps rebuilt on each read into string-keyed dictionaries, whose keys are a fixed prefix followed
 * by the lowercased enum name. The application URL comes from the BungleID in the PlatformSettings
 * singleton.
 */
using Assets.ArgoFramework.Scripts.Core;
using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;
using Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.SocialProviders;
using System;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.PlatformConfigurations;

namespace Assets.Scripts.CommonImpl.SocialPlatforms.Types
{
    public class CreepGooglePlaySocialSettings : ISocialSettings, IGooglePlaySocialSettings, ICreepSocialSettings
    {
        private readonly Dictionary<LeaderboardType, string> _leaderboarIDs = new Dictionary<LeaderboardType, string>() 
        { 
            { 
                LeaderboardType.ScoreOverall, 
                "CgkIkv__tu4UEAIQEQ" 
            },
        };


        private readonly Dictionary<AchievementKey, string> _achievementIDs = new Dictionary<AchievementKey, string>()
        {
            {AchievementKey.MaxScore50, "CgkIkv__tu4UEAIQAQ"},
            {AchievementKey.MaxScore100, "CgkIkv__tu4UEAIQAg"},
            {AchievementKey.MaxScore150, "CgkIkv__tu4UEAIQAw"},
            {AchievementKey.MaxScore200, "CgkIkv__tu4UEAIQBA"},
            {AchievementKey.MaxScore250, "CgkIkv__tu4UEAIQBQ"},
            {AchievementKey.MaxScore300, "CgkIkv__tu4UEAIQBg"},
            {AchievementKey.MaxScore350, "CgkIkv__tu4UEAIQBw"},
            {AchievementKey.MaxScore400, "CgkIkv__tu4UEAIQCA"},
            {AchievementKey.AllMeteors500, "CgkIkv__tu4UEAIQCQ"},
            {AchievementKey.AllMeteors1000, "CgkIkv__tu4UEAIQCg"},
            {AchievementKey.AllMeteors5000, "CgkIkv__tu4UEAIQCw"},
            {AchievementKey.AllMeteors10000, "CgkIkv__tu4UEAIQDA"},
            {AchievementKey.AllSpaceShips10, "CgkIkv__tu4UEAIQDQ"},
            {AchievementKey.AllSpaceShips20, "CgkIkv__tu4UEAIQDg"},
            {AchievementKey.AllSpaceShips100, "CgkIkv__tu4UEAIQDw"},
            {AchievementKey.AllSpaceShips200, "CgkIkv__tu4UEAIQEA"}
        };

        private string _appID = "YOUR_GOOGLE_PLAY_APP_ID";
        /// <summary>
        /// Set only by the constructor and exposed as SaveResolvingError.
        /// </summary>
        private bool _saveResolvingError;

        public CreepGooglePlaySocialSettings(bool saveResolvingError)
        {
            this._saveResolvingError = saveResolvingError;
        }

        /// <summary>
        /// Each entry's key becomes the achievement prefix followed by the lowercased enum name, so
        /// AchievementKey.MaxScore50 gets a key ending in maxscore50 and keeps its ID as the value.
        /// Writing through the indexer means a later key producing the same string overwrites the
        /// earlier one instead of throwing.
        /// </summary>
        Dictionary<string, string> IGooglePlaySocialSettings.AchievementsIDs
        {
            get
            {
                var result = new Dictionary<string, string>();

                foreach (var item in this._achievementIDs)
                {
                    result["com_argostudio_defendtheplanet_gc_achv_" + item.Key.ToString().ToLower()] = item.Value;
                }

                return result;
            }
        }

        Dictionary<LeaderboardType, string> ICreepSocialSettings.LeaderBoardIDs
        {
            get { return this._leaderboarIDs; }
        }

        Dictionary<AchievementKey, string> ICreepSocialSettings.AchievementIDs
        {
            get { return this._achievementIDs; }
        }

        public string AppID
        {
            get { return this._appID; }
        }

        /// <summary>
        /// Uses the same scheme as the achievement map with the leaderboard prefix, so ScoreOverall
        /// becomes a key ending in scoreoverall. A new dictionary is built on every read, so edits
        /// to it are lost.
        /// </summary>
        public Dictionary<string, string> LeaderBoardIDs
        {
            get
            {
                var result = new Dictionary<string, string>();

                foreach (var item in this._leaderboarIDs)
                {
                    result["com_argostudio_defendtheplanet_gc_leaderboard_" + item.Key.ToString().ToLower()] = item.Value;
                }

                return result;
            }
        }

        /// <summary>
        /// Returns the value given to the constructor, and nothing in this class changes it.
        /// </summary>
        public bool SaveResolvingError
        {
            get { return this._saveResolvingError; }
        }

        /// <summary>
        /// Reads the singleton on every access, so a changed Configuration.BungleID shows up in the
        /// next URL.
        /// </summary>
        public string ApplicationUrl
        {
            get
            {
                return AppPathHelper.GetPath(SocialPlatformType.GooglePlay, AppPathHelper.TemplateType.HTTP, SettingsSingleton<PlatformSettings, PlatformSettings.PathSettings>.Instance.Configuration.BungleID);
            }
        }
    }
}
