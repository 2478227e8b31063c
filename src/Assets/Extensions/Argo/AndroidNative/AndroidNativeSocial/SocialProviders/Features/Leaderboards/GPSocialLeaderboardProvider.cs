using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards.Requests;
using Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.SocialProviders.Features.Leaderboards.Requests;

namespace Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.SocialProviders.Features.Leaderboards
{
    /// <summary>
    /// Shows the leaderboards and submits scores; loading boards or scores is not offered (null requests fail).
    /// </summary>
    public class GPSocialLeaderboardProvider : SocialLeaderboardProvider<GooglePlaySocialPlatformProvider, IGooglePlaySocialSettings>
    {
        public GPSocialLeaderboardProvider(GooglePlaySocialPlatformProvider platformProvider) : base(platformProvider)
        {
        }

        public override ISocialGetLeaderboardsRequest GetLeaderboards()
        {
            return null;
        }

        public override ISocialShowLeaderboardsRequest ShowLeaderboards()
        {
            return new GPSocialShowLeaderboardsRequest(this);
        }

        public override ISocialGetScoresRequest GetScores(SocialLeaderboard leaderboard, string[] userIds)
        {
            return null;
        }

        public override ISocialGetScoresRequest GetScores(SocialLeaderboard leaderboard, int from, int count)
        {
            return null;
        }

        public override ISocialUpdateScoreRequest UpdateScore(string leaderboardID, long value)
        {
            return new GPSocialUpdateScoreRequest(leaderboardID, value, this);
        }
    }
}
