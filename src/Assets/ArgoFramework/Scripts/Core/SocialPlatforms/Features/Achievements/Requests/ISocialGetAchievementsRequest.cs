/*
 * A request whose result is a list of social achievements.
 */
using System.Collections.Generic;

using Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests;

namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements.Requests
{
	public interface ISocialGetAchievementsRequest : IRequest
	{
		List<SocialAchievement> SocialAchievements { get; }
	}
}
