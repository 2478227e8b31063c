/*
 * Marker interfaces for show-achievements and update-achievement requests; they add no members.
 */
using Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests;

namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements.Requests
{
	public interface ISocialShowAchievementsRequest : IRequest
	{
	}

	public interface ISocialUpdateAchievementRequest : IRequest
	{
	}
}
