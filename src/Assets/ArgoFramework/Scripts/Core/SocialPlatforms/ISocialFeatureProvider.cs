namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms
{
	/// <summary>
	/// One feature (users, achievements, leaderboards, posts) of a platform.
	/// </summary>
	public interface ISocialFeatureProvider
	{
	}
}
