/*
 * Abstract base for requests that publish a post through a post provider; it only binds the
 * provider, platform provider and settings types together and adds the ISocialPostRequest
 * interface.
 */
using Assets.ArgoFramework.Scripts.Core.SyncCodes;

namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Posts.Requests
{
    public abstract class SocialPostRequest<TProvider, TPlatformProvider, TSettings> 
        : SocialRequest<TProvider, TPlatformProvider, TSettings>, ISocialPostRequest
        where TProvider: SocialPostProvider<TPlatformProvider, TSettings> 
        where TPlatformProvider: SocialPlatformProvider<TSettings> 
        where TSettings: ISocialSettings
    {
        protected SocialPostRequest(TProvider provider): base(provider)
        {
        }
    }
}
