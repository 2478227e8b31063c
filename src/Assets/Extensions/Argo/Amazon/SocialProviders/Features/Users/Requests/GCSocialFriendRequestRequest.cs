/*
 * Fails as soon as it is built, without using the user ID or calling GameCircle, so every friend
 * request on this platform reports failure.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users.Requests;
using Assets.Extensions.Argo.Amazon.SocialProviders.Features.Users;

namespace Assets.Extensions.Argo.Amazon.SocialProviders.Features.Users.Requests
{
    public class GCSocialFriendRequestRequest :
        SocialFriendRequestRequest<GCSocialUsersProvider, GameCircleSocialPlatformProvider,
            IGameCircleSocialSettings>
    {
        public GCSocialFriendRequestRequest(string userID, GCSocialUsersProvider provider) : base(provider)
        {
            Complete(false);
        }
    }
}
