/*
 * Result of both user lookups, by ids and friends: a list of users.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests;

namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users.Requests
{
	public interface ISocialGetUsersRequest : IRequest
	{
		List<SocialUser> Users { get; }
	}
}
