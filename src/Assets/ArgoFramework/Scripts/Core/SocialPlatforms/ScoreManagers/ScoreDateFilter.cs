/*
 * Score time windows: all time, week, or today.
 */
namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.ScoreManagers
{
	public enum ScoreDateFilter
	{
		AllTime,
		Week,
		Today
	}
}
