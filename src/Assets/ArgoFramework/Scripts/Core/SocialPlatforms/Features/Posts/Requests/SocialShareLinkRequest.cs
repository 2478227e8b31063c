/*
 * Abstract base for link-sharing requests made through a post provider; it only binds the
 * provider, platform provider and settings types together and adds the ISocialShareLinkRequest
 * interface.
 */
using Assets.ArgoFramework.Scripts.Core.SyncCodes;

namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Posts.Requests
{
    public abstract class SocialShareLinkRequest<TProvider, TPlatformProvider, TSettings> 
        : SocialRequest<TProvider, TPlatformProvider, TSettings>, ISocialShareLinkRequest
        where TProvider: SocialPostProvider<TPlatformProvider, TSettings>
        where TPlatformProvider: SocialPlatformProvider<TSettings>
        where TSettings: ISocialSettings
    {
        protected SocialShareLinkRequest(TProvider provider) : base(provider)
        {
        }
    }
}
