/*
 * Marker interfaces for show-leaderboards and update-score requests; they add no members.
 */
using Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests;

namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards.Requests
{
	public interface ISocialShowLeaderboardsRequest : IRequest
	{
	}

	public interface ISocialUpdateScoreRequest : IRequest
	{
	}
}
