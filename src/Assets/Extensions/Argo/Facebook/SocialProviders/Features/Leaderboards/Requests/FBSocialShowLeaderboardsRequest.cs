/*
 * Show-leaderboards request that does nothing and completes with a false result inside its
 * constructor. Callers see a failure before they hold the request.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.ScoreManagers;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards.Requests;
using Assets.Extensions.Argo.Facebook.SocialProviders.Features.Leaderboards.Requests;
using Assets.Extensions.Argo.Facebook.SocialProviders.Settings;


namespace Assets.Extensions.Argo.Facebook.SocialProviders.Features.Leaderboards.Requests
{
  public class FBSocialShowLeaderboardsRequest:SocialShowLeaderboardsRequest<FBSocialLeaderboardProvider,FBSocialPlatformProvider,IFBSocialSettings>
  {
    public FBSocialShowLeaderboardsRequest(FBSocialLeaderboardProvider provider) : base(provider)
    {
      // The provider is stored by the base constructor, but nothing reads it before completion.
      Complete(false);
    }
  }
}
