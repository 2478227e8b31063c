/*
 * Opens the Google Play achievements screen when the user is authorized and completes at once. The
 * result is the authorization state, so success means only that the screen was asked for, not that
 * it appeared.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements.Requests;
using Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.Extension.StansAssetsCommon;

namespace Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.SocialProviders.Features.Achievements.Requests
{
    public class GPSocialShowAchievementsRequest : SocialShowAchievementsRequest<GPSocialAchievementProvider, GooglePlaySocialPlatformProvider, IGooglePlaySocialSettings>
    {
        public GPSocialShowAchievementsRequest(GPSocialAchievementProvider provider) : base(provider)
        {
            if (IsAuthorized)
                SA_Singleton<GooglePlayManager>.Instance.ShowAchievementsUI();
            Complete(IsAuthorized);
        }
    }
}
