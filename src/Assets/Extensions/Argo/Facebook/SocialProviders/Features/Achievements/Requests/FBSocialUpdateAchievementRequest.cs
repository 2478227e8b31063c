/*
 * Update-achievement request that finishes as soon as it is built, with a false result, regardless
 * of the achievement and progress passed to it.
 */
using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.ScoreManagers;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements.Requests;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards.Requests;
using Assets.Extensions.Argo.Facebook.SocialProviders.Features.Achievements.Requests;
using Assets.Extensions.Argo.Facebook.SocialProviders.Settings;


namespace Assets.Extensions.Argo.Facebook.SocialProviders.Features.Achievements.Requests
{
  public class FBSocialUpdateAchievementRequest : SocialUpdateAchievementRequest<FBSocialAchievementProvider, FBSocialPlatformProvider, IFBSocialSettings>
  {
    private readonly string achievementId;
    private readonly float progress;

    private bool isSubscribed;

    public FBSocialUpdateAchievementRequest(SocialAchievement achievement, float progress, FBSocialAchievementProvider provider) : base(provider)
    {
      // The achievement and progress arguments are not read here. Completion happens right after
      // the base constructor stores the provider.
      Complete(false);
    }

  }
}
