/*
 * Facebook leaderboard provider. It turns each leaderboard operation into a new request object
 * bound to this provider; the requests check authorization, settings and arguments themselves.
 */
using System.Linq;
using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.ScoreManagers;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards.Requests;
using Assets.Extensions.Argo.Facebook.SocialProviders.Features.Leaderboards.Requests;
using Assets.Extensions.Argo.Facebook.SocialProviders.Settings;


namespace Assets.Extensions.Argo.Facebook.SocialProviders.Features.Leaderboards
{
  public class FBSocialLeaderboardProvider : SocialLeaderboardProvider<FBSocialPlatformProvider, IFBSocialSettings>
  {
    public FBSocialLeaderboardProvider(FBSocialPlatformProvider platformProvider) : base(platformProvider)
    {
    }

    public override ISocialGetLeaderboardsRequest GetLeaderboards()
    {
      // The request completes at once if the user is not authorized; otherwise it finishes when
      // the helper's fetch calls back.
      return new FBSocialGetLeaderboardsRequest(this);
    }

    public override ISocialShowLeaderboardsRequest ShowLeaderboards()
    {
      return new FBSocialShowLeaderboardsRequest(this);
    }

    public override ISocialGetScoresRequest GetScores(SocialLeaderboard leaderboard, string[] userIds)
    {
      // The as cast yields null for any leaderboard that is not an FBSocialLeaderboard. The scores
      // request then completes with false.
      return new FBSocialGetScoresRequest(leaderboard as FBSocialLeaderboard, userIds, this);
    }

    public override ISocialGetScoresRequest GetScores(SocialLeaderboard leaderboard, int from, int count)
    {
      // from is a 1-based rank position. The request clamps it into the list and shortens count to
      // fit, so out-of-range values do not throw.
      return new FBSocialGetScoresRequest(leaderboard as FBSocialLeaderboard, from, count, this);
    }

    public override ISocialUpdateScoreRequest UpdateScore(string leaderboardID, long value)
    {
      // Only the leaderboard id in the Facebook settings is accepted; the request fails
      // immediately for any other id.
      return new FBSocialUpdateScoreRequest(leaderboardID, value, this);
    }
  }
}
