/*
 * Get-scores request that reads scores out of an already loaded FBSocialLeaderboard, either by
 * user id or by a rank window. It makes no network call, so both constructors finish
 * synchronously. A null leaderboard fails and leaves Scores null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards.Requests;
using Assets.Extensions.Argo.Facebook.SocialProviders.Features.Leaderboards.Requests;
using Assets.Extensions.Argo.Facebook.SocialProviders.Settings;
using UnityEngine;


namespace Assets.Extensions.Argo.Facebook.SocialProviders.Features.Leaderboards.Requests
{
  public class FBSocialGetScoresRequest : SocialGetScoresRequest<FBSocialLeaderboardProvider,FBSocialPlatformProvider,IFBSocialSettings>
  {
    private readonly List<SocialScore> scores;

    public FBSocialGetScoresRequest(FBSocialLeaderboard leaderboard,
      IEnumerable<string> userIDs,
      FBSocialLeaderboardProvider provider):base(provider)
    {
      // Returns before scores is assigned, so Scores stays null on this failure path.
      if (leaderboard == null)
      {
        Complete(false);
        return;
      }
      scores = new List<SocialScore>();
      // Output follows the order of userIDs, taking the first matching score for each. Ids with no
      // score are skipped, and an id listed twice yields its score twice. Matching uses
      // case-sensitive string equality.
      foreach (var userID in userIDs)
      {
        foreach (var score in leaderboard.Scores)
        {
          if (score.UserID != userID) continue;
          scores.Add(score);
          break;
        }
      }

      Complete(true);
    }

    public FBSocialGetScoresRequest(FBSocialLeaderboard leaderboard,
      int from,
      int count,
      FBSocialLeaderboardProvider provider):base(provider)
    {
      if (leaderboard == null)
      {
        Complete(false);
        return;
      }
      // An empty leaderboard succeeds with an empty list. The clamp below needs at least one
      // score.
      if (leaderboard.Scores.Count == 0)
      {
        scores = new List<SocialScore>();
        Complete(true);
        return;
      }
      // Example with 5 scores, from=4, count=10: from stays 4, count becomes min(10, 5-4+1)=2, and
      // GetRange(3,2) returns ranks 4 and 5. A from of 0 or less is raised to 1, and a from above
      // 5 is lowered to 5.
      from = Mathf.Clamp(from, 1, leaderboard.Scores.Count);
      count = Math.Min(count, leaderboard.Scores.Count - from + 1);
      // GetRange returns a new list, so later edits to the leaderboard's list do not change this
      // result.
      scores = leaderboard.Scores.GetRange(from - 1, count);

      Complete(true);
    }

    public override List<SocialScore> Scores
    {
      get { return scores; }
    }
  }
}
