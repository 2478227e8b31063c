/*
 * Configuration that a Facebook social provider reads: app identity, sharing and invite links,
 * permission sets, and leaderboard and achievement ids, together with hooks the game implements to
 * receive deferred app links and incoming app requests.
 */
namespace Assets.Extensions.Argo.Facebook.SocialProviders.Settings
{
    using System.Collections.Generic;
    using ArgoFramework.Scripts.Core.SocialPlatforms;
    using ArgoFramework.Scripts.Core.SocialPlatforms.ScoreManagers;

    public interface IFBSocialSettings : ISocialSettings
    {
        string AppID { get; }
        string SharePrefabPath { get; }
        string LeaderBoardID { get; }
        string AppLinkUrl { get; }
        string InviteAppLinkUrl { get; }
        string InvitePreviewImageUrl { get; }
        IEnumerable<string> ReadPermissions { get; }
        IEnumerable<string> WritePermissions { get; }
        FBImageSize ImageSize { get; }
        List<string> AchievementIDs { get; }
        IFacebookAppLinkHandler AppLinkHandler { get; }
        /// <summary>
        /// May be null: incoming app requests are then left alone.
        /// </summary>
        IFacebookAppRequestHandler AppRequestHandler { get; }
        /// <summary>
        /// Null means FBHelper uses a DefaultFbScoreManager.
        /// </summary>
        IScoreManager ScoreManager { get; }
    }

    public interface IFacebookAppLinkHandler
    {
        /// <summary>
        /// Receives the address of a deferred app link.
        /// </summary>
        void HandleDeferredAppLink(string url);
    }

    public interface IFacebookAppRequestHandler
    {
        /// <summary>
        /// Receives the incoming app requests together as one list.
        /// </summary>
        void HandleAppRequests(List<FBAppRequest> requests);
    }
}
