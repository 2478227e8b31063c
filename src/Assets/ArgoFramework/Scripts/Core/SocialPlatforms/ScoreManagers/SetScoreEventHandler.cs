/*
 * Callback for a score update that carries only a success flag.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards;


namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.ScoreManagers
{
	public delegate void SetScoreEventHandler ( bool success );
}
