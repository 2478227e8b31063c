/*
 * Invite request that fails at once for an unauthorized user. Otherwise it asks FBHelper to show
 * an app invite and completes with the boolean the helper reports.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Posts.Requests;
using Assets.Extensions.Argo.Facebook.SocialProviders.Features.Users.Requests;
using Assets.Extensions.Argo.Facebook.SocialProviders.Settings;

namespace Assets.Extensions.Argo.Facebook.SocialProviders.Features.Posts.Requests
{
  public class FBSocialInviteRequest : SocialInviteRequest<FBSocialPostProvider, FBSocialPlatformProvider, IFBSocialSettings>
  {
    public FBSocialInviteRequest(FBSocialPostProvider provider) : base(provider)
    {
      if (!IsAuthorized)
      {
        Complete(false);
        return;
      }
      FBHelper.AppInvite(onAppInvite);
    }

    /// <summary>
    /// Forwards the helper's boolean unchanged as the request result.
    /// </summary>
    private void onAppInvite(bool result)
    {
      Complete(result);
    }

  }
}
