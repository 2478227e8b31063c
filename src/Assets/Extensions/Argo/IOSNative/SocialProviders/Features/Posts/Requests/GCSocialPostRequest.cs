/*
 * Shares the text with two line breaks and the configured application URL appended, together with
 * the texture, then completes with true without waiting for the share to finish.
 */
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Posts.Requests;
using UnityEngine;

namespace Assets.Extensions.Argo.IOSNative.SocialProviders.Features.Posts.Requests
{
	public class GCSocialPostRequest : SocialPostRequest<GCSocialPostProvider, GameCenterSocialPlatformProvider, IGameCenterSocialSettings>
	{
		public GCSocialPostRequest(string text, Texture2D texture, GCSocialPostProvider provider) : base(provider) {
			IOSSocialManager.Instance.ShareMedia(text + "\n\n" + Provider.PlatformProvider.Settings.ApplicationUrl, texture);
			Complete(true);
		}
	}
}
