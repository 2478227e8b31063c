/*
 * Tracks friends and their scores on one social platform next to the player's own current score.
 * LoadNearFriends takes counts of friends below and above the player and returns a scenario item;
 * LoadingScenarioItem is also exposed. NearFriendsLoaded takes two ints and ClosestFriendUpdated
 * takes one int; both are settable callbacks rather than events. UpdateClosestFriend takes a
 * minimum score, and ClosestFriend exposes a score.
 */
using System;
using System.Collections.Generic;

using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards;

namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.FriendsScoresManagers
{
	public interface IFriendScoresManager
	{
		Action<int> ClosestFriendUpdated { get; set; }
		Action<int, int> NearFriendsLoaded { get; set; }

		SocialScore CurrentSelfScore { get; }
		Dictionary<string, SocialUser> Friends { get; }
		List<SocialScore> FriendScores { get; }
		int LowerMeCount { get; }
		int HigherMeCount { get; }
		SocialPlatformType PlatformType { get; }

		SocialScore ClosestFriend { get; }
		void UpdateClosestFriend (long minScore);

		ISyncScenarioItem LoadingScenarioItem { get; }
		ISyncScenarioItem LoadNearFriends (int lowerMeCount, int higherMeCount);
	}
}
