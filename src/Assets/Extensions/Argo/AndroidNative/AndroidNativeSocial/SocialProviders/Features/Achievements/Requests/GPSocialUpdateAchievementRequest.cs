/*
 * Sends an achievement update to Google Play. An incremental achievement is advanced by the steps
 * between its current count and the count implied by the requested progress; any other achievement
 * is unlocked. Completion waits on the manager's static update event, which Dispose unsubscribes.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements.Requests;
using Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.Extension.StansAssetsCommon;

namespace Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.SocialProviders.Features.Achievements.Requests
{
    /// <summary>
    /// Incremental achievements get the steps up to progress (a percentage); others are unlocked at 100.
    /// </summary>
    public class GPSocialUpdateAchievementRequest : SocialUpdateAchievementRequest<GPSocialAchievementProvider, GooglePlaySocialPlatformProvider, IGooglePlaySocialSettings>
    {
        private bool isSubscribed;

        public GPSocialUpdateAchievementRequest(SocialAchievement achievement, float progress, GPSocialAchievementProvider provider) : base(provider)
        {
            // The cast throws InvalidCastException if the achievement was not created by the
            // Google Play provider.
            var gpAchievement = ((GPSocialAchievement)achievement).GPAchievement;
            // Example: with totalSteps 20, currentSteps 5 and progress half of PROGRESS_MAX_VALUE,
            // the target is 10 steps and 5 are sent. The int cast truncates, so a target of 10.9
            // also gives 10.
            var steps = (int)(progress * gpAchievement.totalSteps / SocialAchievement.PROGRESS_MAX_VALUE) - gpAchievement.currentSteps;
            var incremental = achievement.Type == AchievementType.Incremental;
            // Fails without calling the service when not authorized, when an incremental
            // achievement is already at or past the target (steps 0 or less), or when a
            // non-incremental one is asked for less than full progress.
            if (!IsAuthorized || (incremental ? steps <= 0 : progress < SocialAchievement.PROGRESS_MAX_VALUE))
            {
                Complete(false);
                return;
            }
            // Subscribed before the call so that a result raised quickly is not missed. The
            // handler does not check the ID, so any achievement update on this shared event
            // completes the request.
            GooglePlayManager.ActionAchievementUpdated += onAchievementUpdated;
            isSubscribed = true;
            if (incremental)
                SA_Singleton<GooglePlayManager>.Instance.IncrementAchievementById(achievement.ID, steps);
            else
                SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById(achievement.ID);
        }

        private void onAchievementUpdated(GooglePlayResult result)
        {
            if (!IsComplete())
                Complete(result.isSuccess);
        }

        public override void Dispose()
        {
            if (isSubscribed)
                GooglePlayManager.ActionAchievementUpdated -= onAchievementUpdated;
            base.Dispose();
        }
    }
}
