/*
 * Provides the Amazon GameCircle leaderboard and achievement IDs, keyed by the same
 * LeaderboardType and AchievementKey values as the other platform settings, plus an API key.
 * ICreepSocialSettings receives the keyed dictionaries, while the public properties hand out
 * copied lists of the ID values. The application URL is built from the BungleID in the
 * PlatformSettings singleton.
 */
using Assets.ArgoFramework.Scripts.Core;
using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;
using Assets.Extensions.Argo.Amazon.SocialProviders;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.PlatformConfigurations;

namespace Assets.Scripts.CommonImpl.SocialPlatforms.Types
{
    public class CreepGameCircleSocialSettings : ISocialSettings, IGameCircleSocialSettings, ICreepSocialSettings
    {
        /// <summary>
        /// Returned as-is through ICreepSocialSettings.LeaderBoardIDs and copied into a list by
        /// LeaderBoardIDs.
        /// </summary>
        private Dictionary<LeaderboardType, string> _leaderboarIDs = new Dictionary<LeaderboardType, string>() 
        { 
            { LeaderboardType.ScoreOverall, "defendtheplanet_score" },
        };

        /// <summary>
        /// The sixteen achievement keys map one to one to GameCircle IDs. A key left out here is
        /// absent from both the keyed view and AchievementsIDs.
        /// </summary>
        private Dictionary<AchievementKey, string> _achievementIDs = new Dictionary<AchievementKey, string>()
        {
            { AchievementKey.MaxScore50, "defendtheplanet_50point" },
            { AchievementKey.MaxScore100, "defendtheplanet_100point" },
            { AchievementKey.MaxScore150, "defendtheplanet_150point" },
            { AchievementKey.MaxScore200, "defendtheplanet_200point" },
            { AchievementKey.MaxScore250, "defendtheplanet_250point" },
            { AchievementKey.MaxScore300, "defendtheplanet_300point" },
            { AchievementKey.MaxScore350, "defendtheplanet_350point" },
            { AchievementKey.MaxScore400, "defendtheplanet_400point" },
            { AchievementKey.AllMeteors500, "defendtheplanet_500asteroid" },
            { AchievementKey.AllMeteors1000, "defendtheplanet_1000asteroid" },
            { AchievementKey.AllMeteors5000, "defendtheplanet_5000asteroid" },
            { AchievementKey.AllMeteors10000, "defendtheplanet_10000asteroid" },
            { AchievementKey.AllSpaceShips10, "defendtheplanet_10shuttle" },
            { AchievementKey.AllSpaceShips20, "defendtheplanet_20shuttle" },
            { AchievementKey.AllSpaceShips100, "defendtheplanet_100shuttle" },
            { AchievementKey.AllSpaceShips200, "defendtheplanet_200shuttle" },
        };

        private const string _API_KEY =
            "YOUR_AMAZON_API_KEY";

        Dictionary<LeaderboardType, string> ICreepSocialSettings.LeaderBoardIDs
        {
            get { return this._leaderboarIDs; }
        }

        /// <summary>
        /// Hands out the live dictionary, so edits made by a caller persist in this settings
        /// object.
        /// </summary>
        Dictionary<AchievementKey, string> ICreepSocialSettings.AchievementIDs
        {
            get { return _achievementIDs; }
        }

        public string ApiKey
        {
            get { return _API_KEY; }
        }

        public List<string> LeaderBoardIDs
        {
            get { return new List<string>(this._leaderboarIDs.Values); }
        }

        /// <summary>
        /// Copies only the values, so the list carries no AchievementKey, and changing the list
        /// leaves the map untouched.
        /// </summary>
        public List<string> AchievementsIDs
        {
            get { return new List<string>(this._achievementIDs.Values); }
        }

        /// <summary>
        /// Reads PlatformSettings through SettingsSingleton on every access, so the URL follows the
        /// current Configuration.BungleID rather than a value captured at construction.
        /// </summary>
        public string ApplicationUrl
        {
            get
            {
                return AppPathHelper.GetPath(SocialPlatformType.GameCircle, AppPathHelper.TemplateType.HTTP, SettingsSingleton<PlatformSettings, PlatformSettings.PathSettings>.Instance.Configuration.BungleID);
            }
        }
    }
}
