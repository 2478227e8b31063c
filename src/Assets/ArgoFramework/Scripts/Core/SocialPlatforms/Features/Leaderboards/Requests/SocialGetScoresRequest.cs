/*
 * Base for a request that fetches scores from one leaderboard, created by either GetScores
 * overload of a leaderboard provider.
 */
using System.Collections.Generic;

namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards.Requests
{
    public abstract class SocialGetScoresRequest<TProvider, TPlatformProvider, TSettings>
        : SocialRequest<TProvider, TPlatformProvider, TSettings>
        , ISocialGetScoresRequest
        where TProvider : SocialLeaderboardProvider<TPlatformProvider, TSettings>
        where TPlatformProvider : SocialPlatformProvider<TSettings>
        where TSettings : ISocialSettings
    {
        /// <summary>
        /// The platform subclass decides its contents and order.
        /// </summary>
        public abstract List<SocialScore> Scores { get; }

        protected SocialGetScoresRequest(TProvider provider)
            :base(provider) {}
    }
}
