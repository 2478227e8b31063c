/*
 * Abstract base for rate requests made through a post provider; it only binds the provider,
 * platform provider and settings types together and adds the ISocialRateRequest interface.
 */
using Assets.ArgoFramework.Scripts.Core.SyncCodes;

namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Posts.Requests
{
    public abstract class SocialRateRequest<TProvider, TPlatformProvider, TSettings> 
        : SocialRequest<TProvider, TPlatformProvider, TSettings>, ISocialRateRequest
        where TProvider: SocialPostProvider<TPlatformProvider, TSettings>
        where TPlatformProvider: SocialPlatformProvider<TSettings> 
        where TSettings: ISocialSettings
    {
        protected SocialRateRequest(TProvider provider): base(provider)
        {
        }
    }
}
