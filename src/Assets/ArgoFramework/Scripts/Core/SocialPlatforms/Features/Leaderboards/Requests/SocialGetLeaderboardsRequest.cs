/*
 * Base for a request that fetches the leaderboard list through a leaderboard provider; the
 * platform subclass fills SocialLeaderboards.
 */
using System.Collections.Generic;

namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards.Requests
{
    public abstract class SocialGetLeaderboardsRequest<TProvider, TPlatformProvider, TSettings>
        : SocialRequest<TProvider, TPlatformProvider, TSettings>
        , ISocialGetLeaderboardsRequest
        where TProvider : SocialLeaderboardProvider<TPlatformProvider, TSettings>
        where TPlatformProvider : SocialPlatformProvider<TSettings>
        where TSettings : ISocialSettings
    {
        /// <summary>
        /// What this returns before the request has completed is left to the subclass.
        /// </summary>
        public abstract List<SocialLeaderboard> SocialLeaderboards { get; }

        protected SocialGetLeaderboardsRequest(TProvider provider)
            :base(provider) {}
    }
}
