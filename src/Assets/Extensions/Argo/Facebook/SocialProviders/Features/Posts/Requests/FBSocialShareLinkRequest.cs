/*
 * Share-link request that fails at once for an unauthorized user. Otherwise it forwards the URL,
 * title, description and photo URL to FBHelper.ShareLink, and the helper's callback supplies the
 * result through Complete.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Posts;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Posts.Requests;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users.Requests;
using Assets.Extensions.Argo.Facebook.SocialProviders.Features.Posts;
using Assets.Extensions.Argo.Facebook.SocialProviders.Features.Users.Requests;
using Assets.Extensions.Argo.Facebook.SocialProviders.Settings;


namespace Assets.Extensions.Argo.Facebook.SocialProviders.Features.Posts.Requests
{
  public class FBSocialShareLinkRequest : SocialShareLinkRequest<FBSocialPostProvider, FBSocialPlatformProvider, IFBSocialSettings>
  {
    public FBSocialShareLinkRequest(string contentUrl, string contentTitle, string contentDescription, string photoUrl, FBSocialPostProvider provider) : base(provider)
    {
      if (!IsAuthorized)
      {
        Complete(false);
        return;
      }
      // Passing Complete as the callback means the request finishes only when the helper calls
      // back.
      FBHelper.ShareLink(contentUrl, contentTitle, contentDescription, photoUrl, Complete);
    }
  }
}
