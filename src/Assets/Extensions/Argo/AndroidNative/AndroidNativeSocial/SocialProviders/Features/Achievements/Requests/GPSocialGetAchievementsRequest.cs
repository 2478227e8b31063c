/*
 * Loads the configured achievements through the Google Play manager and caches them on the
 * provider. It fails at once if the user is not authorized, and it completes at once if the cache
 * is already filled. Otherwise it subscribes to the manager's static load event, starts the load,
 * and builds the list in the callback.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements.Requests;
using Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.SocialProviders.Features.Achievements;
using Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.Extension.StansAssetsCommon;

namespace Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.SocialProviders.Features.Achievements.Requests
{
    public class GPSocialGetAchievementsRequest : SocialGetAchievementsRequest<GPSocialAchievementProvider, GooglePlaySocialPlatformProvider, IGooglePlaySocialSettings>
    {
        public GPSocialGetAchievementsRequest(GPSocialAchievementProvider provider) : base(provider)
        {
            if (!IsAuthorized)
            {
                Complete(false);
                return;
            }
            if (provider.SocialAchievements != null)
            {
                Complete(true);
                return;
            }
            // The handler is added before the load is started so that a result raised during the
            // call is not missed.
            GooglePlayManager.ActionAchievementsLoaded += actionAchievementsLoaded;
            isSubscribed = true;
            SA_Singleton<GooglePlayManager>.Instance.LoadAchievements();
        }

        /// <summary>
        /// This is set only when the handler was added, so Dispose does not remove a handler that
        /// was never attached.
        /// </summary>
        private bool isSubscribed;

        public override List<SocialAchievement> SocialAchievements
        {
            get
            {
                return Provider.SocialAchievements;
            }
        }

        private void actionAchievementsLoaded(GooglePlayResult result)
        {
            // The event is shared and static, so it can be raised again after this request has
            // finished. This guard keeps the request from completing twice.
            if (IsComplete())
            {
                return;
            }
            if (!result.isSuccess)
            {
                Complete(false);
                return;
            }
            var socialAchievements = new List<SocialAchievement>();
            // The list follows the achievement IDs in the settings, not what the service returned.
            // IDs the manager cannot resolve are skipped, so the list can be shorter than the
            // configuration.
            foreach (var id in Provider.PlatformProvider.Settings.AchievementsIDs.Values)
            {
                var gpAchievement = SA_Singleton<GooglePlayManager>.Instance.GetAchievement(id);
                if (gpAchievement == null)
                {
                    continue;
                }
                socialAchievements.Add(new GPSocialAchievement(gpAchievement));
            }
            // Caching on the provider lets later get requests complete at once. On failure the
            // cache is not set, so the next request loads again.
            Provider.SocialAchievements = socialAchievements;
            Complete(true);
        }

        public override void Dispose()
        {
            base.Dispose();
            if (isSubscribed)
            {
                GooglePlayManager.ActionAchievementsLoaded -= actionAchievementsLoaded;
            }
        }
    }
}
