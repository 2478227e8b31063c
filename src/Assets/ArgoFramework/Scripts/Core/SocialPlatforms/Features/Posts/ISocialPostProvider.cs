/*
 * Posting feature of a social platform: post text with a Unity texture, share a link, rate,
 * invite, and send app requests, each returning a request object.
 */
using UnityEngine;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Posts.Requests;

namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Posts
{
	public interface ISocialPostProvider : ISocialFeatureProvider
	{
		ISocialPostRequest Post (string text, Texture2D texture);
		ISocialShareLinkRequest ShareLink (string contentUrl, string contentTitle, string contentDescription, string photoUrl);
		ISocialRateRequest Rate ();
		ISocialInviteRequest Invite ();
		ISocialSendAppRequestRequest AppRequest (AppRequestParameters appRequestParameters);
	}
}
