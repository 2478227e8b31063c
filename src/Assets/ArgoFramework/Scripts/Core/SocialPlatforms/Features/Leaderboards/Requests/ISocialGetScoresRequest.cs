/*
 * Result type shared by both GetScores overloads: a list of social scores.
 */
using System.Collections.Generic;

using Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests;

namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards.Requests
{
	public interface ISocialGetScoresRequest : IRequest
	{
		List<SocialScore> Scores { get; }
	}
}
