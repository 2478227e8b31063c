/*
 * Authorize request with two modes. An interactive request goes through the provider's shared
 * login path. A start-up request never logs in and only reports whether the user is already
 * authorized, waiting for platform init first if necessary.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users.Requests;
using Assets.Extensions.Argo.Facebook.SocialProviders.Features.Users.Requests;
using Assets.Extensions.Argo.Facebook.SocialProviders.Settings;

namespace Assets.Extensions.Argo.Facebook.SocialProviders.Features.Users.Requests
{
  public class FBSocialAuthorizeRequest : SocialAuthorizeRequest<FBSocialUsersProvider, FBSocialPlatformProvider, IFBSocialSettings>
  {
    public FBSocialAuthorizeRequest(bool onStart, FBSocialUsersProvider provider) : base(provider)
    {
      // onStart false triggers a real login through AuthorizeInternal; the result is read from
      // IsAuthorized once that finishes.
      if (!onStart)
      {
        provider.AuthorizeInternal(() => Complete(IsAuthorized));
      }
      else
      {
        if (Provider.PlatformProvider.IsInited)
        {
          Complete(IsAuthorized);
        }
        else
        {
          // Before init, IsAuthorized cannot be judged yet, so completion waits for the OnInited
          // event.
          Provider.PlatformProvider.OnInited += validateAuthorizeOnStart;
        }
      }
    }

    private void validateAuthorizeOnStart()
    {
      Provider.PlatformProvider.OnInited -= validateAuthorizeOnStart;
      Complete(IsAuthorized);
    }
  }
}
