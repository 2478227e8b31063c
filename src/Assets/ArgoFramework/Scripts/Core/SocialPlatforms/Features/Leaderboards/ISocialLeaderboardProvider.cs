/*
 * Leaderboard feature: list or show leaderboards, read scores either for given user ids or for a
 * range given as start and count, and post a long score by leaderboard id. Each call returns a
 * request object.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards.Requests;

namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards
{
	public interface ISocialLeaderboardProvider : ISocialFeatureProvider
	{
		ISocialGetLeaderboardsRequest GetLeaderboards ();
		ISocialShowLeaderboardsRequest ShowLeaderboards ();
		ISocialGetScoresRequest GetScores (SocialLeaderboard leaderboard, string[] userIds);
		ISocialGetScoresRequest GetScores (SocialLeaderboard leaderboard, int from, int count);
		ISocialUpdateScoreRequest UpdateScore (string leaderboardID, long value);
	}
}
