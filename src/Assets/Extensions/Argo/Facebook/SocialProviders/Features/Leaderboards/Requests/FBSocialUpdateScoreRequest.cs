/*
 * Update-score request that only proceeds for the leaderboard id in the Facebook settings and an
 * authorized user. Otherwise it fails immediately. When accepted, it passes the value to FBHelper
 * with Complete as the callback, so the helper's result becomes the request's result.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.ScoreManagers;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards.Requests;
using Assets.Extensions.Argo.Facebook.SocialProviders.Settings;

namespace Assets.Extensions.Argo.Facebook.SocialProviders.Features.Leaderboards.Requests
{
  public class FBSocialUpdateScoreRequest : SocialUpdateScoreRequest<FBSocialLeaderboardProvider, FBSocialPlatformProvider, IFBSocialSettings>
  {
    private readonly string leadreboardId;
    private readonly long value;

    public FBSocialUpdateScoreRequest(string leadreboardId, long value, FBSocialLeaderboardProvider provider) : base(provider)
    {
      // The id check runs first; a mismatch fails the request whatever the authorization state.
      // The comparison is case-sensitive string equality.
      if (Provider.PlatformProvider.Settings.LeaderBoardID != leadreboardId || !IsAuthorized)
      {
        Complete(false);
        return;
      }
      this.leadreboardId = leadreboardId;
      this.value = value;
      FBHelper.UpdateScore(leadreboardId, value, Complete);
    }
  }
}
