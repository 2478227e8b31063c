/*
 * Maps the framework's post features onto Game Center. Posting shares text and an image through
 * the iOS social manager, and rating opens the App Store rating page. Link sharing, invites and
 * app requests return null, so callers get no request object for them.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Posts;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Posts.Requests;
using Assets.Extensions.Argo.IOSNative.SocialProviders.Features.Posts.Requests;
using UnityEngine;

namespace Assets.Extensions.Argo.IOSNative.SocialProviders.Features.Posts
{
	public class GCSocialPostProvider : SocialPostProvider<GameCenterSocialPlatformProvider, IGameCenterSocialSettings>
	{
		public GCSocialPostProvider(GameCenterSocialPlatformProvider platformProvider) : base(platformProvider) {
		}

		/// <summary>
		/// The request shares in its constructor, so calling Post alone starts the share.
		/// </summary>
		public override ISocialPostRequest Post(string text, Texture2D texture) {
			return new GCSocialPostRequest(text, texture, this);
		}

		public override ISocialShareLinkRequest ShareLink(string contentUrl, string contentTitle, string contentDescription, string photoUrl) {
			return null;
		}

		public override ISocialRateRequest Rate() {
			return new GCSocialRateRequest(this);
		}

		public override ISocialInviteRequest Invite() {
			return null;
		}

		public override ISocialSendAppRequestRequest AppRequest(AppRequestParameters appRequestParameters) {
			return null;
		}
	}
}
