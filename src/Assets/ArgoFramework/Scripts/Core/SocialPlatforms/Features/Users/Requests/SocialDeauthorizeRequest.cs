/*
 * Abstract base for sign-out requests made through a users provider, binding the provider,
 * platform provider and settings types; SimpleSocialDeauthorizeRequest derives from it and
 * completes at once.
 */
using Assets.ArgoFramework.Scripts.Core.SyncCodes;

namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users.Requests
{
    public abstract class SocialDeauthorizeRequest<TProvider, TPlatformProvider, TSettings> 
        : SocialRequest<TProvider, TPlatformProvider, TSettings>, ISocialDeauthorizeRequest
        where TProvider: SocialUsersProvider<TPlatformProvider, TSettings>
        where TPlatformProvider: SocialPlatformProvider<TSettings>
        where TSettings : ISocialSettings
    {
        protected SocialDeauthorizeRequest(TProvider provider) : base(provider)
        {
        }
    }
}
