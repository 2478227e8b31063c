/*
 * Base for a request that submits a score; it only ties SocialRequest to a leaderboard provider
 * and ISocialUpdateScoreRequest, adding no members.
 */
namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards.Requests
{
    public abstract class SocialUpdateScoreRequest<TProvider, TPlatformProvider, TSettings> : SocialRequest<TProvider, TPlatformProvider, TSettings>, ISocialUpdateScoreRequest
        where TProvider : SocialLeaderboardProvider<TPlatformProvider, TSettings>
        where TPlatformProvider : SocialPlatformProvider<TSettings>
        where TSettings : ISocialSettings
    {
        protected SocialUpdateScoreRequest(TProvider provider)
            :base(provider) {}
    }
}
