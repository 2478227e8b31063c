/*
 * Supplies the Facebook settings that the social layer reads: fixed permission lists, app and
 * invite link URLs, an image size scaled for HD screens, a leaderboard map and a lazily created
 * score manager. The constructor fills every read-only field first and then builds a
 * FacebookAppLinkHandler that holds this instance. The handler later compares incoming deferred
 * links against InviteAppLinkUrl. When a link matches, the handler records a one-time invite flag
 * in PlayerPrefs.
 */
using Assets.ArgoFramework.Scripts.Core.AppResolutionProviders;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;
using Assets.Extensions.Argo.Facebook.SocialProviders.Settings;
using System.Collections.Generic;
using UnityEngine;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.ScoreManagers;
using ArgoFramework;

namespace Assets.Scripts.CommonImpl.SocialPlatforms.Types
{
    public class CreepFacebookSocialSettings : ISocialSettings, IFBSocialSettings, ICreepSocialSettings
    {
        /// <summary>
        /// Maps each leaderboard type to its Facebook ID. Only ScoreOverall is present, and
        /// IFBSocialSettings.LeaderBoardID reads that entry, so removing it makes that getter throw
        /// KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<LeaderboardType, string> leaderboards = new Dictionary<LeaderboardType, string>
        {
            {LeaderboardType.ScoreOverall, string.Empty}
        };

        private readonly FBImageSize _fbImageSize;
        private readonly string _sharePrefabPath;
        private readonly string _applicationUrl;
        private readonly string[] _readPermissions;
        private readonly string[] _writePermissions;
        private readonly string _appID = "YOUR_FACEBOOK_APP_ID";
        private readonly string _appLinkUrl;
        private readonly string _inviteAppLinkUrl;
        private readonly string _invitePreviewImageUrl;
        private readonly string _scheme;
        private readonly IFacebookAppLinkHandler appLinkHandler;
        private IScoreManager scoreManager;


        public CreepFacebookSocialSettings()
        {
            _readPermissions = new[] { "public_profile", "user_friends", "user_games_activity" };
            _writePermissions = new[] { "publish_actions" };
            _applicationUrl = "http://www.facebook.com/games/defendtheplanetgame";
            _sharePrefabPath = string.Empty;
            // The base share image is 140 by 140. When DefaultPortraitAppResolutionProvider
            // reports HD, both sides are doubled, giving 280 by 280.
            _fbImageSize = new FBImageSize(140, 140);
            var resolutionProvider = new DefaultPortraitAppResolutionProvider();
            if (resolutionProvider.IsHD())
            {
                _fbImageSize.width *= 2;
                _fbImageSize.height *= 2;
            }

            _appLinkUrl = "http://fb.me/1539128546378222";
            _inviteAppLinkUrl = "http://fb.me/1551275981830145";
            _invitePreviewImageUrl = "http://scontent-arn2-1.xx.fbcdn.net/hphotos-xfp1/v/t1.0-9/10151957_1264278096921742_2900123145006018833_n.png?oh=2a641de6be132f2c03168bbf003eb9df&oe=5778785E";
            _scheme = "defendtheplanet";

            // Created last so the handler receives an instance whose fields are all set. It reads
            // InviteAppLinkUrl from this object when a deferred link arrives.
            appLinkHandler = new FacebookAppLinkHandler(this);
        }

        string IFBSocialSettings.AppID
        {
            get { return _appID; }
        }

        IEnumerable<string> IFBSocialSettings.ReadPermissions
        {
            get { return _readPermissions; }
        }

        IEnumerable<string> IFBSocialSettings.WritePermissions
        {
            get { return _writePermissions; }
        }

        string ISocialSettings.ApplicationUrl
        {
            get { return _applicationUrl; }
        }

        string IFBSocialSettings.SharePrefabPath
        {
            get { return _sharePrefabPath; }
        }

        FBImageSize IFBSocialSettings.ImageSize
        {
            get { return _fbImageSize; }
        }

        string IFBSocialSettings.LeaderBoardID
        {
            get { return leaderboards[LeaderboardType.ScoreOverall]; }
        }

        /// <summary>
        /// Copies the values of AchievementIDs into a new list, which is always empty with the
        /// current AchievementIDs getter.
        /// </summary>
        List<string> IFBSocialSettings.AchievementIDs
        {
            get { return new List<string>(AchievementIDs.Values); }
        }

        public string AppLinkUrl
        {
            get { return _appLinkUrl; }
        }

        public string InviteAppLinkUrl
        {
            get { return _inviteAppLinkUrl; }
        }

        public string InvitePreviewImageUrl
        {
            get { return _invitePreviewImageUrl; }
        }

        public string Scheme
        {
            get { return _scheme; }
        }

        public IFacebookAppLinkHandler AppLinkHandler
        {
            get { return appLinkHandler; }
        }

        /// <summary>
        /// Returns null, so callers get no app request handler from these settings.
        /// </summary>
        public IFacebookAppRequestHandler AppRequestHandler
        {
            get { return null; }
        }

        /// <summary>
        /// The first read creates a CreepFbScoreManager and stores it, and every later read returns
        /// that same object.
        /// </summary>
        public IScoreManager ScoreManager
        {
            // One score manager per settings object, so user changes reach the instance FBHelper keeps.
            get { return scoreManager ?? (scoreManager = new CreepFbScoreManager()); }
        }

        /// <summary>
        /// Returns the live dictionary, so changes made through it also change what
        /// IFBSocialSettings.LeaderBoardID returns.
        /// </summary>
        public Dictionary<LeaderboardType, string> LeaderBoardIDs
        {
            get { return leaderboards; }
        }

        /// <summary>
        /// Builds a new dictionary on every read and adds nothing to it. Callers therefore always
        /// see no achievements, and any entries they add are dropped along with that copy.
        /// </summary>
        public Dictionary<AchievementKey, string> AchievementIDs
        {
            get
            {
                var achivDict = new Dictionary<AchievementKey, string>();
                return achivDict;
            }
        }
    }

    /// <summary>
    /// Reacts to deferred Facebook app links by marking an invite as verified at most once per
    /// PlayerPrefs store.
    /// </summary>
    public class FacebookAppLinkHandler : IFacebookAppLinkHandler
    {
        private const string _INVITE_VERIFIED_PLAYER_PREFS_KEY = "FacebookPlugin:InviteVerified";
        private readonly CreepFacebookSocialSettings settings;

        public FacebookAppLinkHandler(CreepFacebookSocialSettings settings)
        {
            this.settings = settings;
        }

        /// <summary>
        /// Only an exact, case-sensitive match with the settings' InviteAppLinkUrl triggers
        /// verification. Any other URL, including null, is ignored.
        /// </summary>
        public void HandleDeferredAppLink(string url)
        {
            if (url == settings.InviteAppLinkUrl.ToString())
            {
                verifyInvite();
            }
        }

        /// <summary>
        /// The PlayerPrefs flag means the reward runs once. The first call logs the reward and
        /// stores 1, and later calls see a non-zero value and return early. Save is called straight
        /// away so the flag is written to storage without waiting for the app to quit.
        /// </summary>
        private static void verifyInvite()
        {
            if (PlayerPrefs.GetInt(_INVITE_VERIFIED_PLAYER_PREFS_KEY, 0) != 0)
            {
                // Invite already verified
                return;
            }
            DebugController.Log("Add Reward to Invite", null);
            PlayerPrefs.SetInt(_INVITE_VERIFIED_PLAYER_PREFS_KEY, 1);
            PlayerPrefs.Save();
        }
    }
}
