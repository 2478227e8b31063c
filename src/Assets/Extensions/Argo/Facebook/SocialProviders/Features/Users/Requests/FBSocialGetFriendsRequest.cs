/*
 * Get-friends request that fails at once for an unauthorized user. Otherwise it asks FBHelper for
 * the friends of "me" and, when the helper returns a list, copies it into a list of the base
 * SocialUser type.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users.Requests;
using Assets.Extensions.Argo.Facebook.SocialProviders.Features.Users.Requests;
using Assets.Extensions.Argo.Facebook.SocialProviders.Settings;


namespace Assets.Extensions.Argo.Facebook.SocialProviders.Features.Users.Requests
{
  public class FBSocialGetFriendsRequest : SocialGetUsersRequest<FBSocialUsersProvider, FBSocialPlatformProvider, IFBSocialSettings>
  {
    private List<SocialUser> users;

    public FBSocialGetFriendsRequest(FBSocialUsersProvider provider) : base(provider)
    {
      if (!IsAuthorized)
      {
        Complete(false);
        return;
      }
      // Fetches the friends of the logged-in user, named by the "me" id, not of any chosen id.
      FBHelper.GetFriends("me",onGetUsers);
    }

    private void onGetUsers(List<FBSocialUser> fbSocialUsers)
    {
      if (fbSocialUsers == null)
      {
        Complete(false);
        return;
      }
      // Built only on success, so Users stays null whenever the request fails. The copy is needed
      // because List<FBSocialUser> is not a List<SocialUser>.
      users = new List<SocialUser>();
      foreach (var user in fbSocialUsers)
      {
        users.Add(user);
      }
      Complete(true);
    }

    public override List<SocialUser> Users
    {
      get { return users; }
    }
  }
}
