/*
 * Rate request that opens the ApplicationUrl from the settings with Application.OpenURL and then
 * completes with true, without checking authorization or whether the page opened.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Posts.Requests;
using Assets.Extensions.Argo.Facebook.SocialProviders.Features.Users.Requests;
using Assets.Extensions.Argo.Facebook.SocialProviders.Settings;


namespace Assets.Extensions.Argo.Facebook.SocialProviders.Features.Posts.Requests
{
  public class FBSocialRateRequest:SocialRateRequest<FBSocialPostProvider, FBSocialPlatformProvider, IFBSocialSettings>
  {
    public FBSocialRateRequest(FBSocialPostProvider provider) : base(provider)
    {
      UnityEngine.Application.OpenURL(Provider.PlatformProvider.Settings.ApplicationUrl);
      Complete(true);
    }
  }
}
