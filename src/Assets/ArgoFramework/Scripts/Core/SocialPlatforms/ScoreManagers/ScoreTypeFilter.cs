/*
 * Whose scores to include: friends only or all.
 */
namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.ScoreManagers
{
	public enum ScoreTypeFilter
	{
		Friends,
		All
	}
}
