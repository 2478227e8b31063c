/*
 * Abstract base for friend-request requests made through a users provider; it only binds the
 * provider, platform provider and settings types together and adds the ISocialFriendRequestRequest
 * interface.
 */
using Assets.ArgoFramework.Scripts.Core.SyncCodes;

namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users.Requests
{
    public abstract class SocialFriendRequestRequest<TProvider, TPlatformProvider, TSettings> 
        : SocialRequest<TProvider, TPlatformProvider, TSettings>, ISocialFriendRequestRequest 
        where TProvider: SocialUsersProvider<TPlatformProvider, TSettings> 
        where TPlatformProvider: SocialPlatformProvider<TSettings> 
        where TSettings: ISocialSettings
    {
        protected SocialFriendRequestRequest(TProvider provider) : base(provider)
        {
        }
    }
}
