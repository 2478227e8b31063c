/*
 * User feature: authorize with an onStart flag, deauthorize, fetch users by id, fetch friends, and
 * send a friend request, each returning a request object.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users.Requests;

namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users
{
	public interface ISocialUsersProvider: ISocialFeatureProvider
	{
		ISocialAuthorizeRequest Authorize (bool onStart);
		ISocialDeauthorizeRequest Deauthorize ();
		ISocialGetUsersRequest GetUsers (string[] userIDs);
		ISocialGetUsersRequest GetFriends ();
		ISocialFriendRequestRequest FriendRequest (string userID);
	}
}
