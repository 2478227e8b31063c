/*
 * Post request that fails at once for an unauthorized user. Otherwise it posts the text, with the
 * app link appended, together with the texture through FBHelper.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Posts.Requests;
using Assets.Extensions.Argo.Facebook.SocialProviders.Settings;
using UnityEngine;


namespace Assets.Extensions.Argo.Facebook.SocialProviders.Features.Posts.Requests
{
  public class FBSocialPostRequest : SocialPostRequest<FBSocialPostProvider, FBSocialPlatformProvider, IFBSocialSettings>
  {
    public FBSocialPostRequest(string text, Texture2D texture, FBSocialPostProvider provider) : base(provider)
    {
      if (!IsAuthorized)
      {
        Complete(false);
        return;
      }
      // Example: the text "Hi" becomes "Hi", two newlines, then the AppLinkUrl from the settings.
      text = text + "\n\n" + provider.PlatformProvider.Settings.AppLinkUrl;
      FBHelper.Post(text, texture, Complete);
    }
  }
}
