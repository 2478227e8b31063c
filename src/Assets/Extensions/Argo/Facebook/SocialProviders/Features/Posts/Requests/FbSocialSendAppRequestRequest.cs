/*
 * App-request request that fails at once for an unauthorized user. Otherwise it sends the
 * parameters through FBHelper. A non-null list from the helper means success and becomes
 * RequestIDs; null means failure.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Posts;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Posts.Requests;
using Assets.Extensions.Argo.Facebook.SocialProviders.Features.Users.Requests;
using Assets.Extensions.Argo.Facebook.SocialProviders.Settings;


namespace Assets.Extensions.Argo.Facebook.SocialProviders.Features.Posts.Requests
{
  public class FbSocialSendAppRequestRequest : SocialSendAppRequestRequest<FBSocialPostProvider, FBSocialPlatformProvider, IFBSocialSettings>
  {
    /// <summary>
    /// Stays null on every failure path: when unauthorized, and when the helper returns null.
    /// </summary>
    private List<string> requestIDs;

    public FbSocialSendAppRequestRequest(AppRequestParameters appRequestParameters, FBSocialPostProvider provider) : base(provider)
    {
      if (!IsAuthorized)
      {
        Complete(false);
        return;
      }
      FBHelper.SendAppRequest(appRequestParameters, result =>
      {
        if (result != null)
        {
          requestIDs = result;
        }
        // Success is decided only by the list being non-null, so an empty list still counts as
        // success.
        Complete(result != null);
      });
    }

    public override List<string> RequestIDs
    {
      get { return requestIDs; }
    }
  }
}
