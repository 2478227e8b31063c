/*
 * Fetches the player's GameCircle achievements. Without authorization the constructor fails at
 * once. Otherwise it subscribes to the client's static completion event and sends the request, and
 * the handler wraps each returned achievement and completes. Dispose removes the static
 * subscription.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements.Requests;

namespace Assets.Extensions.Argo.Amazon.SocialProviders.Features.Achievements.Requests
{
    public class GCSocialGetAchievementsRequest :
        SocialGetAchievementsRequest<GCSocialAchievementProvider, GameCircleSocialPlatformProvider, IGameCircleSocialSettings>
    {
        private readonly List<SocialAchievement> achievements = new List<SocialAchievement>();
        /// <summary>
        /// Set only after the handler is attached, so Dispose does not try to remove a handler that
        /// was never added on the unauthorized path.
        /// </summary>
        private bool isSubscribed;

        public GCSocialGetAchievementsRequest(GCSocialAchievementProvider provider) : base(provider)
        {
            if (!IsAuthorized)
            {
                Complete(false);
                return;
            }

            AGSAchievementsClient.RequestAchievementsCompleted += onRequestAchievementsCompleted;
            isSubscribed = true;
            AGSAchievementsClient.RequestAchievements();
        }

        public override List<SocialAchievement> SocialAchievements { get { return achievements; } }

        private void onRequestAchievementsCompleted(AGSRequestAchievementsResponse response)
        {
            // The completion event is static and shared, so a response can arrive after this
            // request has already completed; such later responses are ignored.
            if (IsComplete())
                return;

            // On error the list stays empty and the request completes as failed.
            if (!response.IsError())
                foreach (var achievement in response.achievements)
                    achievements.Add(new GCSocialAchievement(achievement));

            Complete(!response.IsError());
        }

        public override void Dispose()
        {
            if (isSubscribed)
                AGSAchievementsClient.RequestAchievementsCompleted -= onRequestAchievementsCompleted;

            base.Dispose();
        }
    }
}
