/*
 * Declares the user operations a platform must offer: signing in and out, loading users by ID,
 * loading friends and sending a friend request. Each returns a request object that the concrete
 * provider completes.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users.Requests;

namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users
{
    public abstract class SocialUsersProvider<TPlatformProvider, TSettings> 
        : SocialFeatureProvider<TPlatformProvider, TSettings>, ISocialUsersProvider
        where TPlatformProvider: SocialPlatformProvider<TSettings>
        where TSettings: ISocialSettings
    {
        protected SocialUsersProvider(TPlatformProvider platformProvider) : base(platformProvider)
        {
        }

        public abstract ISocialAuthorizeRequest Authorize(bool onStart);

        public abstract ISocialDeauthorizeRequest Deauthorize();

        /// <summary>
        /// GetUsers and GetFriends both return ISocialGetUsersRequest, so callers read results the
        /// same way whichever list was asked for.
        /// </summary>
        public abstract ISocialGetUsersRequest GetUsers(string[] userIDs);

        public abstract ISocialGetUsersRequest GetFriends();

        public abstract ISocialFriendRequestRequest FriendRequest(string userID);
    }
}
