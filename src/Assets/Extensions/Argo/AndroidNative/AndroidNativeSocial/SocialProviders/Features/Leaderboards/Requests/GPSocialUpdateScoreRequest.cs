/*
 * Submits a score to a Google Play leaderboard. Without authorization it fails at once. Otherwise
 * it listens on the manager's static score-submitted event, submits the score and completes with
 * the first result that arrives. Dispose detaches the listener.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards.Requests;
using Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.Extension.StansAssetsCommon;

namespace Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.SocialProviders.Features.Leaderboards.Requests
{
    public class GPSocialUpdateScoreRequest : SocialUpdateScoreRequest<GPSocialLeaderboardProvider, GooglePlaySocialPlatformProvider, IGooglePlaySocialSettings>
    {
        private bool isSubscribed;

        public GPSocialUpdateScoreRequest(string leaderboardID, long value, GPSocialLeaderboardProvider provider) : base(provider)
        {
            if (!IsAuthorized)
            {
                Complete(false);
                return;
            }
            GooglePlayManager.ActionScoreSubmited += onScoreSubmited;
            isSubscribed = true;
            SA_Singleton<GooglePlayManager>.Instance.SubmitScoreById(leaderboardID, value);
        }

        private void onScoreSubmited(GooglePlayResult result)
        {
            // Any submission result on the shared event completes this request, even one for
            // another leaderboard; later results are ignored once it is complete.
            if (!IsComplete())
                Complete(result.isSuccess);
        }

        public override void Dispose()
        {
            if (isSubscribed)
                GooglePlayManager.ActionScoreSubmited -= onScoreSubmited;
            base.Dispose();
        }
    }
}
