/*
 * Opens the rating page for the application URL from the platform settings and reports success at
 * once, without checking authorization or waiting for the user.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Posts.Requests;

namespace Assets.Extensions.Argo.Amazon.SocialProviders.Features.Posts.Requests
{
    public class GCSocialRateRequest :
        SocialRateRequest<GCSocialPostProvider, GameCircleSocialPlatformProvider, IGameCircleSocialSettings>
    {
        public GCSocialRateRequest(GCSocialPostProvider provider) : base(provider)
        {
            AndroidNativeUtility.OpenAppRatingPage(Provider.PlatformProvider.Settings.ApplicationUrl);
            Complete(true);
        }
    }
}
