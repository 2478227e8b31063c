/*
 * Opens the Google Play leaderboards screen only when authorized and completes at once, with the
 * authorization state as the result. It does not wait for the screen or report errors from it.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards.Requests;
using Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.Extension.StansAssetsCommon;

namespace Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.SocialProviders.Features.Leaderboards.Requests
{
    public class GPSocialShowLeaderboardsRequest : SocialShowLeaderboardsRequest<GPSocialLeaderboardProvider, GooglePlaySocialPlatformProvider, IGooglePlaySocialSettings>
    {
        public GPSocialShowLeaderboardsRequest(GPSocialLeaderboardProvider provider) : base(provider)
        {
            if (IsAuthorized)
                SA_Singleton<GooglePlayManager>.Instance.ShowLeaderBoardsUI();
            Complete(IsAuthorized);
        }
    }
}
