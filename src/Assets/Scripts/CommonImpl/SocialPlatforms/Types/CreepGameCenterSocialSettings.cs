/*
 * Provides the Game Center IDs for the score leaderboard and sixteen achievements, keyed by the
 * shared LeaderboardType and AchievementKey enums. ICreepSocialSettings gets the keyed
 * dictionaries themselves, while the public list properties give only copied ID values. The app ID
 * is read from the iOS billing settings on each access and passed to AppPathHelper to build the
 * application URL.
 */
using Assets.ArgoFramework.Scripts.Core;
using Assets.ArgoFramework.Scripts.Core.AppResolutionProviders;
using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.ArgoFramework.Scripts.Core.PlatformConfigurations;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;
using Assets.Extensions.Argo.IOSNative.SocialProviders;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.CommonImpl.Billing.Types;

namespace Assets.Scripts.CommonImpl.SocialPlatforms.Types
{
    public class CreepGameCenterSocialSettings : ISocialSettings, IGameCenterSocialSettings, ICreepSocialSettings
    {
        /// <summary>
        /// Only ScoreOverall has an entry. Adding a LeaderboardType here makes it appear in both
        /// the keyed view and the LeaderBoardIDs list.
        /// </summary>
        private readonly Dictionary<LeaderboardType, string> _leaderboarIDs = new Dictionary<LeaderboardType, string>() 
        { 
            {LeaderboardType.ScoreOverall, "com.argostudio.defendtheplanet.gc.lb.score"}
        };

        private readonly Dictionary<AchievementKey, string> _achievementIDs = new Dictionary<AchievementKey, string>()
        {
            {AchievementKey.MaxScore50,"com.argostudio.defendtheplanet.gc.ac.50point"},
            {AchievementKey.MaxScore100,"com.argostudio.defendtheplanet.gc.ac.100point"},
            {AchievementKey.MaxScore150,"com.argostudio.defendtheplanet.gc.ac.150point"},
            {AchievementKey.MaxScore200,"com.argostudio.defendtheplanet.gc.ac.200point"},
            {AchievementKey.MaxScore250,"com.argostudio.defendtheplanet.gc.ac.250point"},
            {AchievementKey.MaxScore300,"com.argostudio.defendtheplanet.gc.ac.300point"},
            {AchievementKey.MaxScore350,"com.argostudio.defendtheplanet.gc.ac.350point"},
            {AchievementKey.MaxScore400,"com.argostudio.defendtheplanet.gc.ac.400point"},
            {AchievementKey.AllMeteors500,"com.argostudio.defendtheplanet.gc.ac.500asteroid"},
            {AchievementKey.AllMeteors1000,"com.argostudio.defendtheplanet.gc.ac.1000asteroid"},
            {AchievementKey.AllMeteors5000,"com.argostudio.defendtheplanet.gc.ac.5000asteroid"},
            {AchievementKey.AllMeteors10000,"com.argostudio.defendtheplanet.gc.ac.10000asteroid"},
            {AchievementKey.AllSpaceShips10,"com.argostudio.defendtheplanet.gc.ac.10shuttle"},
            {AchievementKey.AllSpaceShips20,"com.argostudio.defendtheplanet.gc.ac.20shuttle"},
            {AchievementKey.AllSpaceShips100,"com.argostudio.defendtheplanet.gc.ac.100shuttle"},
            {AchievementKey.AllSpaceShips200,"com.argostudio.defendtheplanet.gc.ac.200shuttle"}
        };

        /// <summary>
        /// Fixed at 10 and exposed unchanged through AuthorizeTimeout.
        /// </summary>
        private readonly float authorizeTimeout = 10;

        /// <summary>
        /// Returns the dictionary instance itself, so a caller that edits it changes the IDs that
        /// every later read sees.
        /// </summary>
        Dictionary<LeaderboardType, string> ICreepSocialSettings.LeaderBoardIDs
        {
            get { return this._leaderboarIDs; }
        }

        Dictionary<AchievementKey, string> ICreepSocialSettings.AchievementIDs
        {
            get { return this._achievementIDs; }
        }

        /// <summary>
        /// Builds a new CreepIOSBillingSetting on every read and returns its AppID, so Game Center
        /// and billing always use the same value.
        /// </summary>
        public string AppID
        {
            get
            {
                var settings = new CreepIOSBillingSetting();
                return settings.AppID;
            }
        }

        /// <summary>
        /// Returns a new list of the ID values on each read. The keys are dropped, and edits to the
        /// list are not kept.
        /// </summary>
        public List<string> LeaderBoardIDs
        {
            get { return new List<string>(this._leaderboarIDs.Values); }
        }

        public List<string> AchievementsIDs
        {
            get { return new List<string>(this._achievementIDs.Values); }
        }

        public float AuthorizeTimeout
        {
            get { return this.authorizeTimeout; }
        }

        /// <summary>
        /// Passes the Game Center platform, the HTTP template and AppID to AppPathHelper.GetPath,
        /// so it also constructs a billing settings object each time.
        /// </summary>
        public string ApplicationUrl
        {
            get
            {
                return AppPathHelper.GetPath(SocialPlatformType.GameCenter, AppPathHelper.TemplateType.HTTP, AppID);
            }
        }
    }
}
