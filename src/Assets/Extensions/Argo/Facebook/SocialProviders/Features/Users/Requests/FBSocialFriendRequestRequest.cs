/*
 * Friend request that completes with false inside its constructor and does not use the user id.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users.Requests;
using Assets.Extensions.Argo.Facebook.SocialProviders.Settings;

namespace Assets.Extensions.Argo.Facebook.SocialProviders.Features.Users.Requests
{
  public class FBSocialFriendRequestRequest:SocialFriendRequestRequest<FBSocialUsersProvider,FBSocialPlatformProvider,IFBSocialSettings>
  {
    public FBSocialFriendRequestRequest(string userID, FBSocialUsersProvider provider) : base(provider)
    {
      Complete(false);
    }
  }
}
