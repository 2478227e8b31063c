/*
 * Base for a request that opens a platform's leaderboard display; it only ties SocialRequest to a
 * leaderboard provider and ISocialShowLeaderboardsRequest.
 */
namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards.Requests
{
    public abstract class SocialShowLeaderboardsRequest<TProvider, TPlatformProvider, TSettings> : SocialRequest<TProvider, TPlatformProvider, TSettings>, ISocialShowLeaderboardsRequest
        where TProvider : SocialLeaderboardProvider<TPlatformProvider, TSettings>
        where TPlatformProvider : SocialPlatformProvider<TSettings>
        where TSettings : ISocialSettings
    {
        protected SocialShowLeaderboardsRequest(TProvider provider)
            :base(provider) {}
    }
}
