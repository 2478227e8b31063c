/*
 * Supplies the GameCircle post features: posting opens an Android share dialog and rating opens
 * the app's rating page, each through a new request. Link sharing, invites and app requests return
 * null instead of a request, so callers of those must handle a null result.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Posts;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Posts.Requests;
using Assets.Extensions.Argo.Amazon.SocialProviders.Features.Posts.Requests;
using UnityEngine;

namespace Assets.Extensions.Argo.Amazon.SocialProviders.Features.Posts
{
    public class GCSocialPostProvider : SocialPostProvider<GameCircleSocialPlatformProvider, IGameCircleSocialSettings>
    {
        public GCSocialPostProvider(GameCircleSocialPlatformProvider platformProvider) : base(platformProvider)
        {
        }

        /// <summary>
        /// The texture may be null; the request then shares text only.
        /// </summary>
        public override ISocialPostRequest Post(string text, Texture2D texture)
        {
            return new GCSocialPostRequest(text, texture, this);
        }

        public override ISocialShareLinkRequest ShareLink(string contentUrl, string contentTitle,
            string contentDescription, string photoUrl)
        {
            return null;
        }

        public override ISocialRateRequest Rate()
        {
            return new GCSocialRateRequest(this);
        }

        public override ISocialInviteRequest Invite()
        {
            return null;
        }

        public override ISocialSendAppRequestRequest AppRequest(AppRequestParameters appRequestParameters)
        {
            return null;
        }
    }
}
