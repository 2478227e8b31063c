/*
 * Facebook post provider. Each sharing operation becomes a new request object bound to this
 * provider. Every request starts its work in its own constructor and completes either immediately
 * or from an FBHelper callback.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Posts;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Posts.Requests;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users;
using Assets.Extensions.Argo.Facebook.SocialProviders.Features.Posts.Requests;
using Assets.Extensions.Argo.Facebook.SocialProviders.Settings;
using UnityEngine;


namespace Assets.Extensions.Argo.Facebook.SocialProviders.Features.Posts
{
  public class FBSocialPostProvider:SocialPostProvider<FBSocialPlatformProvider,IFBSocialSettings>
  {
    public FBSocialPostProvider(FBSocialPlatformProvider platformProvider) : base(platformProvider)
    {
    }

    public override ISocialPostRequest Post(string text, Texture2D texture)
    {
      // The request appends the configured app link to the text before posting.
      return new FBSocialPostRequest(text, texture, this);
    }

    public override ISocialShareLinkRequest ShareLink(string contentUrl, string contentTitle, string contentDescription,
      string photoUrl)
    {
      // All four strings go to the share helper unchanged.
      return new FBSocialShareLinkRequest(contentUrl, contentTitle, contentDescription, photoUrl, this);
    }

    public override ISocialRateRequest Rate()
    {
      // Opens the configured application URL and reports success without checking authorization.
      return new FBSocialRateRequest(this);
    }

    public override ISocialInviteRequest Invite()
    {
      // Fails at once if the user is not authorized; otherwise it finishes from the invite
      // callback.
      return new FBSocialInviteRequest(this);
    }

    public override ISocialSendAppRequestRequest AppRequest(AppRequestParameters appRequestParameters)
    {
      // The parameters object is passed through to the helper as-is.
      return new FbSocialSendAppRequestRequest( appRequestParameters, this);
    }

  }
}
