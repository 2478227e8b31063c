/*
 * Declares the posting operations a platform must offer: posting text with an image, sharing a
 * link, rating, inviting and sending app requests. Each returns a request object, not a result, so
 * the concrete provider decides how the platform call runs and completes.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Posts.Requests;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Posts
{
    public abstract class SocialPostProvider<TPlatformProvider, TSettings>
        : SocialFeatureProvider<TPlatformProvider, TSettings>, ISocialPostProvider
        where TPlatformProvider: SocialPlatformProvider<TSettings> 
        where TSettings: ISocialSettings
    {
        protected SocialPostProvider(TPlatformProvider platformProvider): base(platformProvider)
        {
        }

        /// <summary>
        /// The texture is passed through as a Texture2D; how it is encoded or uploaded is up to the
        /// concrete provider.
        /// </summary>
        public abstract ISocialPostRequest Post(string text, Texture2D texture);

        public abstract ISocialShareLinkRequest ShareLink(string contentUrl, string contentTitle, string contentDescription, string photoUrl);

        public abstract ISocialRateRequest Rate();

        public abstract ISocialInviteRequest Invite();

        public abstract ISocialSendAppRequestRequest AppRequest(AppRequestParameters appRequestParameters);
    }
}
