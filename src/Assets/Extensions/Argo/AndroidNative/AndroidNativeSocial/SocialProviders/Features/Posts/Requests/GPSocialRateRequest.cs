/*
 * Opens the app rating page at the configured ApplicationUrl and completes successfully at once,
 * so success means only that the page was asked to open, not that the player rated.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Posts.Requests;

namespace Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.SocialProviders.Features.Posts.Requests
{
    public class GPSocialRateRequest : SocialRateRequest<GPSocialPostProvider, GooglePlaySocialPlatformProvider, IGooglePlaySocialSettings>
    {
        public GPSocialRateRequest(GPSocialPostProvider provider) : base(provider)
        {
            AndroidNativeUtility.OpenAppRatingPage(Provider.PlatformProvider.Settings.ApplicationUrl);
            Complete(true);
        }
    }
}
