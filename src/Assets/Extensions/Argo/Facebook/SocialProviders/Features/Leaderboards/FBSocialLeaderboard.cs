/*
 * Facebook leaderboard built from a ready list of scores. The constructor sorts that list in place
 * and writes 1-based ranks into each score, so Scores is always in rank order.
 */
using System;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards.Requests;
using Assets.Extensions.Argo.Facebook.SocialProviders.Features.Leaderboards.Requests;
using Assets.Extensions.Argo.Facebook.SocialProviders.Settings;


namespace Assets.Extensions.Argo.Facebook.SocialProviders.Features.Leaderboards
{
  public class FBSocialLeaderboard:SocialLeaderboard
  {
    private readonly string id;
    private readonly List<SocialScore> scores;

    public FBSocialLeaderboard(string id,List<SocialScore> scores) : base(SocialPlatformType.Facebook)
    {
      this.id = id;
      // Kept by reference, not copied, so the caller's own list is the one that gets sorted and
      // whose scores get ranked.
      this.scores = scores;

      // Every element must be an FBSocialScore: both the comparison and the rank loop cast to it,
      // and any other SocialScore subtype throws InvalidCastException. Ranks follow list position
      // after sorting, so tied scores still get distinct ranks.
      this.scores.Sort(scoreComparison);
      for (int i = 0; i < scores.Count; i++)
      {
        ((FBSocialScore)scores[i]).RankInternal = i + 1;
      }
    }

    public override string LeaderboardID
    {
      get { return id; }
    }

    public List<SocialScore> Scores
    {
      get { return scores; }
    }

    /// <summary>
    /// Sorts by higher Value first. For equal values the later Date comes first, and for equal
    /// dates UserID ascends, ignoring case. Example: (a,10,Mon), (b,20,Mon), (c,10,Tue) sorts to b,
    /// c, a, which get ranks 1, 2, 3.
    /// </summary>
    private static int scoreComparison(SocialScore x, SocialScore y)
    {
      return x.Value == y.Value? (((FBSocialScore)y).Date != ((FBSocialScore)x).Date? ((FBSocialScore)y).Date.CompareTo(((FBSocialScore)x).Date):string.Compare(x.UserID, y.UserID, StringComparison.InvariantCultureIgnoreCase)) : y.Value.CompareTo(x.Value);
    }


  }
}
