/*
 * Get-achievements request that returns the provider's live achievement list and marks itself
 * finished, with a false result, while it is still being constructed.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.ScoreManagers;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements.Requests;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards.Requests;
using Assets.Extensions.Argo.Facebook.SocialProviders.Features.Achievements.Requests;
using Assets.Extensions.Argo.Facebook.SocialProviders.Settings;


namespace Assets.Extensions.Argo.Facebook.SocialProviders.Features.Achievements.Requests
{
  public class FBSocialGetAchievementsRequest :SocialGetAchievementsRequest<FBSocialAchievementProvider,FBSocialPlatformProvider,IFBSocialSettings>
  {
    public override List<SocialAchievement> SocialAchievements
    {
      // Reads through to the provider on every access, so the value reflects the list's contents
      // at read time, not at request time.
      get { return Provider.Achievements; }
    }

    public FBSocialGetAchievementsRequest(FBSocialAchievementProvider provider) : base(provider)
    {
      // Completing in the constructor means the request is already finished when the caller
      // receives it. The result is false even though SocialAchievements can still be read.
      Complete(false);
    }
  }
}
