/*
 * Get-leaderboards request. When the user is authorized, it asks FBHelper for the scores of the
 * single leaderboard id set in the Facebook settings. It completes in the helper's callback,
 * succeeding only if a leaderboard came back.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.ScoreManagers;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards.Requests;
using Assets.Extensions.Argo.Facebook.SocialProviders.Features.Leaderboards.Requests;
using Assets.Extensions.Argo.Facebook.SocialProviders.Settings;
using UnityEngine;


namespace Assets.Extensions.Argo.Facebook.SocialProviders.Features.Leaderboards.Requests
{
  public class FBSocialGetLeaderboardsRequest:SocialGetLeaderboardsRequest<FBSocialLeaderboardProvider,FBSocialPlatformProvider,IFBSocialSettings>
  {
    private readonly List<SocialLeaderboard> socialLeaderboards = new List<SocialLeaderboard>();

    public FBSocialGetLeaderboardsRequest(FBSocialLeaderboardProvider provider) : base(provider)
    {
      // Without authorization, the request fails and returns before any fetch, leaving
      // SocialLeaderboards empty.
      if (!IsAuthorized)
      {
        Complete(false);
        return;
      }

      getScores();
    }

    public override List<SocialLeaderboard> SocialLeaderboards
    {
      get { return socialLeaderboards; }
    }

    private void getScores()
    {
      FBHelper.GetScores(Provider.PlatformProvider.Settings.LeaderBoardID, leaderboard=>{
        // The callback's value is added even when it is null. A failed fetch therefore leaves one
        // null entry in SocialLeaderboards, alongside a false result.
        socialLeaderboards.Add (leaderboard);
        Complete(leaderboard != null);
      });
    }

  }
}
