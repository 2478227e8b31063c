/*
 * Sends an achievement progress update to GameCircle and completes when the client raises its
 * shared update-completed event, failing at once and sending nothing when not authorized.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements.Requests;

namespace Assets.Extensions.Argo.Amazon.SocialProviders.Features.Achievements.Requests
{
    public class GCSocialUpdateAchievementRequest :
        SocialUpdateAchievementRequest <GCSocialAchievementProvider, GameCircleSocialPlatformProvider,
            IGameCircleSocialSettings>
    {
        /// <summary>
        /// Set only after the handler is attached, so Dispose detaches it only when the constructor
        /// got past the authorization check.
        /// </summary>
        private bool isSubscribed;

        public GCSocialUpdateAchievementRequest(SocialAchievement achievement, float progress,
            GCSocialAchievementProvider provider) : base(provider)
        {
            if (!IsAuthorized)
            {
                Complete(false);
                return;
            }

            // Subscribing before the call means the response can't arrive while no handler is
            // listening.
            AGSAchievementsClient.UpdateAchievementCompleted += onUpdateAchievementCompleted;
            isSubscribed = true;

            AGSAchievementsClient.UpdateAchievementProgress(achievement.ID, progress);
        }

        private void onUpdateAchievementCompleted(AGSUpdateAchievementResponse response)
        {
            // No achievement ID is compared, so the first update-completed response after
            // subscribing completes this request; later ones are ignored here.
            if (IsComplete())
                return;

            Complete(!response.IsError());
        }

        public override void Dispose()
        {
            if (isSubscribed)
                AGSAchievementsClient.UpdateAchievementCompleted -= onUpdateAchievementCompleted;

            base.Dispose();
        }
    }
}
