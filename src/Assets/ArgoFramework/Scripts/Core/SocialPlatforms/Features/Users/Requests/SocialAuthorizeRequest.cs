/*
 * Abstract base for sign-in requests made through a users provider; it only binds the provider,
 * platform provider and settings types together and adds the ISocialAuthorizeRequest interface.
 */
using Assets.ArgoFramework.Scripts.Core.SyncCodes;

namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users.Requests
{
    public abstract class SocialAuthorizeRequest<TProvider, TPlatformProvider, TSettings> 
        : SocialRequest<TProvider, TPlatformProvider, TSettings>, ISocialAuthorizeRequest
        where TProvider: SocialUsersProvider<TPlatformProvider, TSettings>
        where TPlatformProvider: SocialPlatformProvider<TSettings>
        where TSettings: ISocialSettings
    {
        protected SocialAuthorizeRequest(TProvider provider) : base(provider)
        {
        }
    }
}
