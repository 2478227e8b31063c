/*
 * Show-achievements request that does no work. Its constructor completes it with a false result,
 * so a caller waiting on it gets a failure before the request is even returned.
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
  public class FBSocialShowAchievementsRequest:SocialShowAchievementsRequest<FBSocialAchievementProvider,FBSocialPlatformProvider,IFBSocialSettings>
  {
    public FBSocialShowAchievementsRequest(FBSocialAchievementProvider provider) : base(provider)
    {
      // Runs after the base constructor has stored the provider, which is the only setup this
      // request needs before failing.
      Complete(false);
    }
  }
}
