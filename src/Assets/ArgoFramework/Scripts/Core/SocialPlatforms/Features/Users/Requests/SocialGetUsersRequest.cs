/*
 * Abstract base for requests that return social users, used by both GetUsers and GetFriends on a
 * users provider. It binds the provider types together and requires each concrete request to
 * expose the resulting users as a List.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;

namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users.Requests
{
    public abstract class SocialGetUsersRequest<TProvider, TPlatformProvider, TSettings> 
        : SocialRequest<TProvider, TPlatformProvider, TSettings>, ISocialGetUsersRequest
        where TProvider: SocialUsersProvider<TPlatformProvider, TSettings>
        where TPlatformProvider: SocialPlatformProvider<TSettings>
        where TSettings: ISocialSettings
    {
        public abstract List<SocialUser> Users
        {
            get;
        }

        protected SocialGetUsersRequest(TProvider provider) : base(provider)
        {
        }
    }
}
