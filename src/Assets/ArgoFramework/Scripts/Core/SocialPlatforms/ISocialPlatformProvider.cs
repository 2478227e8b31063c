/*
 * Presents one social platform as a request provider. It groups four feature providers, for users,
 * achievements, leaderboards and posts, together with the platform settings and the current user.
 * CurrentUserChanged raises a handler that receives the platform type, so one listener can tell
 * which of several platforms changed its user.
 */
using UnityEngine;

using Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Responses;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Posts;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements;

namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms
{
	public interface ISocialPlatformProvider: IRequestProvider
	{
		event SocialCurrentUserChangedEventHandler CurrentUserChanged;
		SocialPlatformType PlatformType { get; }

		ISocialUsersProvider SocialUsersProvider { get; }
		ISocialAchievementProvider SocialAchievementProvider { get; }
		ISocialLeaderboardProvider SocialLeaderboardProvider { get; }
		ISocialPostProvider SocialPostProvider { get; }

		ISocialSettings Settings { get; }
		SocialUser CurrentUser { get; }
	}
}
