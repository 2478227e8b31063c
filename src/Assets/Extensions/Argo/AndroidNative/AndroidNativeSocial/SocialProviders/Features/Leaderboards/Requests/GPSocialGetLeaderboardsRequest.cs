/*
 * Turns the configured Google Play leaderboards into framework leaderboards. Without authorization
 * it fails at once. Otherwise it subscribes to the manager's static load event and starts the
 * load, and the handler wraps one board for each configured ID. Dispose removes the subscription.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards.Requests;
using Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.Extension.StansAssetsCommon;

namespace Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.SocialProviders.Features.Leaderboards.Requests
{
    /// <summary>
    /// Loads the leaderboards with the player's scores and returns the configured ones.
    /// </summary>
    public class GPSocialGetLeaderboardsRequest : SocialGetLeaderboardsRequest<GPSocialLeaderboardProvider, GooglePlaySocialPlatformProvider, IGooglePlaySocialSettings>
    {
        private readonly List<SocialLeaderboard> socialLeaderboards = new List<SocialLeaderboard>();
        /// <summary>
        /// True only after the handler is attached; Dispose uses it to skip removing a handler that
        /// was never added.
        /// </summary>
        private bool isSubscribed;

        public GPSocialGetLeaderboardsRequest(GPSocialLeaderboardProvider provider) : base(provider)
        {
            if (!IsAuthorized)
            {
                Complete(false);
                return;
            }
            GooglePlayManager.ActionLeaderboardsLoaded += onLeaderboardsLoaded;
            isSubscribed = true;
            SA_Singleton<GooglePlayManager>.Instance.LoadLeaderBoards();
        }

        public override List<SocialLeaderboard> SocialLeaderboards
        {
            get { return socialLeaderboards; }
        }

        private void onLeaderboardsLoaded(GooglePlayResult result)
        {
            // The load event is shared by all requests, so a result raised after this request
            // completed is ignored.
            if (IsComplete())
                return;
            // The list follows the order of the settings dictionary's values, not the service's
            // order. Each GetLeaderBoard result is wrapped as it is, with no null check.
            if (result.isSuccess)
                foreach (var id in Provider.PlatformProvider.Settings.LeaderBoardIDs.Values)
                    socialLeaderboards.Add(new GPSocialLeaderboard(SA_Singleton<GooglePlayManager>.Instance.GetLeaderBoard(id)));
            Complete(result.isSuccess);
        }

        public override void Dispose()
        {
            if (isSubscribed)
                GooglePlayManager.ActionLeaderboardsLoaded -= onLeaderboardsLoaded;
            base.Dispose();
        }
    }
}
