/*
 * Post and Rate each return a new request that does all its work inside its own constructor, so
 * calling them opens the share sheet or the rating page at once. The other three features return
 * null, so callers must check the result before subscribing to it.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Posts;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Posts.Requests;
using Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.SocialProviders.Features.Posts.Requests;
using UnityEngine;

namespace Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.SocialProviders.Features.Posts
{
    /// <summary>
    /// Posts go through the Android share sheet; links, invites and app requests are not offered.
    /// </summary>
    public class GPSocialPostProvider : SocialPostProvider<GooglePlaySocialPlatformProvider, IGooglePlaySocialSettings>
    {
        public GPSocialPostProvider(GooglePlaySocialPlatformProvider platformProvider) : base(platformProvider)
        {
        }

        /// <summary>
        /// The texture may be null; the request then shares only the text and the application URL.
        /// </summary>
        public override ISocialPostRequest Post(string text, Texture2D texture)
        {
            return new GPSocialPostRequest(text, texture, this);
        }

        public override ISocialShareLinkRequest ShareLink(string contentUrl, string contentTitle, string contentDescription, string photoUrl)
        {
            return null;
        }

        /// <summary>
        /// The rating page is opened from the ApplicationUrl setting, the same URL that Post
        /// appends to shared text.
        /// </summary>
        public override ISocialRateRequest Rate()
        {
            return new GPSocialRateRequest(this);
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
