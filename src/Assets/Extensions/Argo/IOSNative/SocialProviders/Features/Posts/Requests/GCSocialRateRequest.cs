/*
 * Sends the player to the App Store rating page for the configured app id and reports success at
 * once.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Posts.Requests;

namespace Assets.Extensions.Argo.IOSNative.SocialProviders.Features.Posts.Requests
{
public class GCSocialRateRequest : SocialRateRequest<GCSocialPostProvider, GameCenterSocialPlatformProvider, IGameCenterSocialSettings>
{
	public GCSocialRateRequest(GCSocialPostProvider provider) : base(provider) {
		IOSNativeUtility.RedirectToAppStoreRatingPage(Provider.PlatformProvider.Settings.AppID);
		Complete(true);
	}
}
}
