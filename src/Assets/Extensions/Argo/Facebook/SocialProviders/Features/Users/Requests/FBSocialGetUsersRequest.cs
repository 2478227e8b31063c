/*
 * Get-users request. It checks authorization and the helper's logged-in state, then fetches the
 * given ids through FBHelper. Users is filled from whatever the helper returns, and the request
 * result is the helper's success flag.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users.Requests;
using Assets.Extensions.Argo.Facebook.SocialProviders.Features.Users.Requests;
using Assets.Extensions.Argo.Facebook.SocialProviders.Settings;

namespace Assets.Extensions.Argo.Facebook.SocialProviders.Features.Users.Requests
{
  public class FBSocialGetUsersRequest : SocialGetUsersRequest<FBSocialUsersProvider, FBSocialPlatformProvider, IFBSocialSettings>
  {
    private List<SocialUser> users;
    private readonly string[] userIDs;

    public FBSocialGetUsersRequest(string[] userIDs, FBSocialUsersProvider provider) : base(provider)
    {
      if (!IsAuthorized)
      {
        Complete(false);
        return;
      }
      this.userIDs = userIDs;
      onUpdateStatus();
    }

    /// <summary>
    /// Both checks must pass: IsAuthorized from the framework and FBHelper.IsLoggedIn from the
    /// helper. Failing either one completes with false and leaves Users null.
    /// </summary>
    private void onUpdateStatus()
    {
      if (!FBHelper.IsLoggedIn)
      {
        Complete(false);
        return;
      }
      FBHelper.GetUsers(userIDs, (u, success) =>
      {
        // Users is rebuilt even when success is false, so it can be non-null alongside a failed
        // result.
        users = new List<SocialUser>();
        foreach (var socialUser in u)
          users.Add(socialUser);
       
        Complete(success);
      });
    }

    public override List<SocialUser> Users
    {
      get { return users; }
    }
  }
}
