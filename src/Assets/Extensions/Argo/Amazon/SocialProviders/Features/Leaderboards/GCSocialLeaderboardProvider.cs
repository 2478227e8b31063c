/*
 * Maps each framework leaderboard operation onto a new GameCircle request object, passing itself
 * as the provider so the request can check authorization and reach the platform. Every request
 * starts its GameCircle call from its own constructor, so calling one of these methods is what
 * sends the query, and the returned object is what the caller waits on.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards.Requests;
using Assets.Extensions.Argo.Amazon.SocialProviders.Features.Leaderboards.Requests;

namespace Assets.Extensions.Argo.Amazon.SocialProviders.Features.Leaderboards
{
    public class GCSocialLeaderboardProvider :
        SocialLeaderboardProvider<GameCircleSocialPlatformProvider, IGameCircleSocialSettings>
    {
        public GCSocialLeaderboardProvider(GameCircleSocialPlatformProvider platformProvider) : base(platformProvider)
        {
        }

        public override ISocialGetLeaderboardsRequest GetLeaderboards()
        {
            return new GCSocialGetLeaderboardsRequest(this);
        }

        public override ISocialShowLeaderboardsRequest ShowLeaderboards()
        {
            return new GCSocialShowLeaderboardsRequest(this);
        }

        /// <summary>
        /// Looks up scores for the listed players, with one GameCircle query per user ID.
        /// </summary>
        public override ISocialGetScoresRequest GetScores(SocialLeaderboard leaderboard, string[] userIds)
        {
            return new GCSocialGetScoresByIdsRequest(leaderboard, userIds, this);
        }

        /// <summary>
        /// Takes a slice of the friends all-time ranking, starting at index from and holding up to
        /// count entries.
        /// </summary>
        public override ISocialGetScoresRequest GetScores(SocialLeaderboard leaderboard, int from, int count)
        {
            return new GCSocialGetScoresByCountRequest(leaderboard, from, count, this);
        }

        public override ISocialUpdateScoreRequest UpdateScore(string leaderboardID, long value)
        {
            return new GCSocialUpdateScoreRequest(leaderboardID, value, this);
        }
    }
}
