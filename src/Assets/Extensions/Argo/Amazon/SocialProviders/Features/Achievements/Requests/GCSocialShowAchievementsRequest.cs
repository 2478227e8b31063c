/*
 * Opens the GameCircle achievements overlay and completes at once, or fails at once without
 * showing anything when the user is not authorized.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements.Requests;

namespace Assets.Extensions.Argo.Amazon.SocialProviders.Features.Achievements.Requests
{
    public class GCSocialShowAchievementsRequest :
        SocialShowAchievementsRequest<GCSocialAchievementProvider, GameCircleSocialPlatformProvider,
            IGameCircleSocialSettings>
    {
        public GCSocialShowAchievementsRequest(GCSocialAchievementProvider provider) : base(provider)
        {
            if (!IsAuthorized)
            {
                Complete(false);
                return;
            }

            // Success is reported as soon as the overlay is asked for, without waiting for the
            // user.
            AGSAchievementsClient.ShowAchievementsOverlay();
            Complete(true);
        }
    }
}
