/*
 * Declares, per platform, the leaderboard operations a provider must supply, each returning a
 * request object for listing boards, reading scores, submitting a score or opening the display.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards.Requests;

namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards
{
    public abstract class SocialLeaderboardProvider<TPlatformProvider, TSettings>
        : SocialFeatureProvider<TPlatformProvider, TSettings>
        , ISocialLeaderboardProvider
        where TPlatformProvider : SocialPlatformProvider<TSettings>
        where TSettings : ISocialSettings
    {
        public abstract ISocialGetLeaderboardsRequest GetLeaderboards();
        /// <summary>
        /// Reads scores only for the given user IDs.
        /// </summary>
        public abstract ISocialGetScoresRequest GetScores(SocialLeaderboard leaderboard, string[] userIds);
        /// <summary>
        /// Reads a block of count scores starting at from, instead of choosing by user.
        /// </summary>
        public abstract ISocialGetScoresRequest GetScores(SocialLeaderboard leaderboard, int from, int count);
        /// <summary>
        /// Takes the board's ID string rather than a SocialLeaderboard object.
        /// </summary>
        public abstract ISocialUpdateScoreRequest UpdateScore(string leaderboardID, long value);
        public abstract ISocialShowLeaderboardsRequest ShowLeaderboards();

        protected SocialLeaderboardProvider(TPlatformProvider platformProvider)
            : base(platformProvider) {}
    }
}
