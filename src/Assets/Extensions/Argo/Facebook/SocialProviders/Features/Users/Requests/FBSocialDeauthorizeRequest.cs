/*
 * Deauthorize request that fails when no user is authorized. Otherwise it logs out through
 * FBHelper, clears CurrentUser and completes with true straight away.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users.Requests;
using Assets.Extensions.Argo.Facebook.SocialProviders.Settings;

namespace Assets.Extensions.Argo.Facebook.SocialProviders.Features.Users.Requests
{
  public class FBSocialDeauthorizeRequest:SocialDeauthorizeRequest<FBSocialUsersProvider,FBSocialPlatformProvider,IFBSocialSettings>
  {
    public FBSocialDeauthorizeRequest(FBSocialUsersProvider provider) : base(provider)
    {
      if (!IsAuthorized)
      {
        Complete(false);
        return;
      }
      FBHelper.Logout();
      // CurrentUser is cleared right after logout, so later requests see the user as gone.
      Provider.PlatformProvider.CurrentUser = null;

      Complete(true);
    }
  }
}
