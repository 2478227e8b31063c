using System;
using System.Collections;
using System.Collections.Generic;

using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Responses;

namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms
{
	/// <summary>
	/// Coroutine-based user lookup; results arrive through the callback.
	/// </summary>
	public interface ISocialUsersManager
	{
		/// <summary>
		/// Get users by specified user IDs.
		/// </summary>
		/// <returns>users</returns>
		/// <param name="platformType">platform type</param>
		/// <param name="userIDs">user IDs</param>
		IEnumerator GetUsers(SocialPlatformType platformType, Action<SocialResponseWithItems<SocialUser>[]> callback, params string[] userIDs);

		/// <summary>
		/// Get friends.
		/// </summary>
		/// <returns>friends</returns>
		/// <param name="platformType">platform type</param>
		IEnumerator GetFriends(SocialPlatformType platformType, Action<SocialResponseWithItems<SocialUser>[]> callback);
	}
}
