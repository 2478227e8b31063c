/*
 * Score access through callbacks: read scores filtered by friends or all and by a date window,
 * post a long score, and receive user changes.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users;

namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.ScoreManagers
{
	public interface IScoreManager : global::ArgoFramework.ILogContext
	{
		void GetScores ( string leaderboardID, ScoreTypeFilter scoreType, ScoreDateFilter scoreDate, GetScoreEventHandler callback );
		void UpdateScore ( string leaderboardID, long value, SetScoreEventHandler callback );
		 
		void OnUserChanged ( SocialUser user );
	}
}
