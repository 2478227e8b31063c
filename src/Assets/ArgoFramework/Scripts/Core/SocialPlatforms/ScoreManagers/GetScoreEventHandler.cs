/*
 * Callback for score reads that receives a success flag and a list of scores.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards;
using System.Collections.Generic;


namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.ScoreManagers
{
	public delegate void GetScoreEventHandler ( bool success, List<SocialScore> scores );
}
