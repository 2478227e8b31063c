/*
 * Facebook achievement provider. Each of its three operations returns a new request object bound
 * to this provider, and each request completes inside its own constructor. The provider also owns
 * one in-memory achievement list, and the get request returns that list as its result.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Achievements.Requests;
using Assets.Extensions.Argo.Facebook.SocialProviders.Features.Achievements.Requests;
using Assets.Extensions.Argo.Facebook.SocialProviders.Settings;

namespace Assets.Extensions.Argo.Facebook.SocialProviders.Features.Achievements
{
  public class FBSocialAchievementProvider : SocialAchievementProvider<FBSocialPlatformProvider, IFBSocialSettings>
  {
    /// <summary>
    /// Created once and never replaced, so every get request returns this same list instance and
    /// sees any later change made to it.
    /// </summary>
    private readonly List<SocialAchievement> achievements = new List<SocialAchievement>();

    public FBSocialAchievementProvider(FBSocialPlatformProvider platformProvider) : base(platformProvider)
    {
    }

    public override ISocialShowAchievementsRequest ShowAchievements()
    {
      return new FBSocialShowAchievementsRequest(this);
    }

    public override ISocialGetAchievementsRequest GetAchievements()
    {
      return new FBSocialGetAchievementsRequest(this);
    }

    public override ISocialUpdateAchievementRequest Update(SocialAchievement achievement, float progress)
    {
      return new FBSocialUpdateAchievementRequest(achievement, progress, this);

    }

    /// <summary>
    /// Returns the list itself rather than a copy, so callers that change it change what later get
    /// requests report.
    /// </summary>
    public List<SocialAchievement> Achievements
    {
      get { return achievements; }
    }

  }
}
