/*
 * Friend requests are unsupported here: the request completes with false in its constructor and
 * ignores the user ID.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users.Requests;
namespace Assets.Extensions.Argo.IOSNative.SocialProviders.Features.Users.Requests
{
	public class GCSocialFriendRequestRequest :  SocialFriendRequestRequest<GCSocialUsersProvider, GameCenterSocialPlatformProvider, IGameCenterSocialSettings>
	{
		public GCSocialFriendRequestRequest(string userID, GCSocialUsersProvider provider) : base(provider) {
			Complete(false);
		}
	}
}
