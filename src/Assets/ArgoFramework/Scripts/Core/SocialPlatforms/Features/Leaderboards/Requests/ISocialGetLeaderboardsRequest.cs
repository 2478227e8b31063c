/*
 * A request whose result is a list of social leaderboards.
 */
using System.Collections.Generic;

using Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests;

namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards.Requests
{
	public interface ISocialGetLeaderboardsRequest : IRequest
	{
		List<SocialLeaderboard> SocialLeaderboards { get; }
	}
}
